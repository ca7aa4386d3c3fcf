// Stand-in for the Unity engine (the host, not rebuilt): WWW, a real HTTP GET of its url.
// HttpClient's default proxy follows the standard http_proxy variable, which points the requests
// at this machine's score server stand-in (stubs/Leaderboard) while the scripts keep their URLs.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Starts a GET of url when made; a coroutine that yields it resumes once isDone.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly string _url;
		readonly Task task;
		string _text = "", _error;

		public WWW(string url)
		{
			_url = url;
			task = Task.Run(Get);
		}

		/// <summary>For the coroutine runner: blocks until the answer or an error arrived (10 s at most),
		/// so that a coroutine yielding this resumes on its next frame, as frames here take no real time.</summary>
		internal void Wait() { task.Wait(); }

		async Task Get()
		{
			try {
				using (HttpResponseMessage r = await client.GetAsync(_url)) {
					_text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode)
						_error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				_error = e.Message;
			}
		}

		public string url { get { return _url; } }
		/// <summary>True once the answer or an error arrived.</summary>
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>The body of the answer ("" until done or when none came).</summary>
		public string text { get { return isDone ? _text : ""; } }
		/// <summary>Null, or what went wrong (a non-2xx status is an error too).</summary>
		public string error { get { return isDone ? _error : null; } }
	}
}
