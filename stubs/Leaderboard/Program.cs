// The game's score server stand-in (a host service, not rebuilt), for the online high scores.
// Listens on 127.0.0.1; port from the first argument, else LEADERBOARD_PORT, else 8080 (0 picks a
// free one); prints `listening on 127.0.0.1:PORT` first. Point the game at it with
// http_proxy=http://127.0.0.1:PORT: requests then come in proxy form (absolute URL); origin form works too.
//   read.php?list=L                answers L's entries as lines `name:value`, highest first
//   insert.php?list=L&user=U&val=V keeps V for U when it beats U's last value, then answers as read
// Scores live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
	static readonly Dictionary<string, Dictionary<string, int>> lists = new Dictionary<string, Dictionary<string, int>>();

	static void Main(string[] args)
	{
		string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LEADERBOARD_PORT");
		var server = new TcpListener(IPAddress.Loopback, string.IsNullOrEmpty(p) ? 8080 : int.Parse(p));
		server.Start();
		Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		while (true) {
			using (TcpClient c = server.AcceptTcpClient()) {
				try {
					Serve(c.GetStream());
				} catch (Exception e) {
					Console.Error.WriteLine("request failed: " + e.Message);
				}
			}
		}
	}

	static void Serve(NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? "").Split(' ');
		for (string h = reader.ReadLine(); !string.IsNullOrEmpty(h); h = reader.ReadLine()) { }
		int status = 404;
		string body = "not found\n";
		if (request.Length == 3 && request[0] == "GET") {
			Uri uri = new Uri(new Uri("http://localhost/"), request[1]);
			Console.WriteLine("GET " + request[1]);
			status = Answer(uri.AbsolutePath, Query(uri.Query), out body);
		} else if (request.Length == 3) {
			status = 405;
			body = "only GET\n";
		}
		byte[] data = Encoding.UTF8.GetBytes(body);
		string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 405 ? "Method Not Allowed" : "Not Found")
			+ "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(data);
	}

	static Dictionary<string, string> Query(string query)
	{
		var q = new Dictionary<string, string>();
		foreach (string pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			int i = pair.IndexOf('=');
			string key = i < 0 ? pair : pair.Substring(0, i);
			q[Uri.UnescapeDataString(key)] = i < 0 ? "" : Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
		}
		return q;
	}

	static int Answer(string path, Dictionary<string, string> q, out string body)
	{
		body = "not found\n";
		bool insert = path.EndsWith("/insert.php");
		if (!insert && !path.EndsWith("/read.php"))
			return 404;
		body = "bad request\n";
		string name, user = null, val = null;
		int v = 0;
		if (!q.TryGetValue("list", out name) || insert && (!q.TryGetValue("user", out user) || user == ""
				|| !q.TryGetValue("val", out val) || !int.TryParse(val, out v)))
			return 400;
		Dictionary<string, int> list;
		if (!lists.TryGetValue(name, out list))
			lists[name] = list = new Dictionary<string, int>();
		int last;
		if (insert && (!list.TryGetValue(user, out last) || v > last))
			list[user] = v;
		body = string.Concat(list.OrderByDescending(e => e.Value).ThenBy(e => e.Key, StringComparer.Ordinal)
			.Select(e => e.Key + ":" + e.Value + "\n"));
		return 200;
	}
}
