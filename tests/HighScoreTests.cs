/*
 * Checks the online high-score panel against a local score server, and checks the name field's
 * character filter. StartServer launches the server with port 0 and reads the chosen port from its
 * first line of output. The first test then points the game's web requests at that port through
 * http_proxy. It kills the server in finally, so a failing assertion does not leave the process
 * running. Rows turns the drawn table back into "rank|name|value" strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using UnityEngine;

/// <summary>The online high scores against the score server stand-in, and the name filter.</summary>
public class HighScoreTests
{
	/// <summary>Starts the score server stand-in (built beside the tests) on a free port; returns the process and its port.</summary>
	static Process StartServer(out int port)
	{
		// The server assembly must sit in the test output directory.
		string dll = Path.Combine(AppContext.BaseDirectory, "Leaderboard.dll");
		Process server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 0") { RedirectStandardOutput = true });
		// Blocks until the server prints its first line, which names the port it bound.
		string first = server.StandardOutput.ReadLine();
		port = int.Parse(Regex.Match(first, @"listening on 127\.0\.0\.1:(\d+)").Groups[1].Value);
		return server;
	}

	/// <summary>The shown table's rows as "rank|name|value", and which are highlighted.</summary>
	static List<string> Rows(string shown, List<string> lit = null)
	{
		var rows = new List<string>();
		MatchCollection m = Regex.Matches(shown, "box \"([^\"]*)\" bg \\w+ color \\(([^)]*)\\)");
		// Boxes are read three per row (rank, name, value). A trailing one or two boxes that do
		// not make a full row are dropped.
		for (int i = 0; i + 2 < m.Count; i += 3) {
			string row = m[i].Groups[1].Value.Trim() + "|" + m[i + 1].Groups[1].Value + "|" + m[i + 2].Groups[1].Value;
			rows.Add(row);
			// A row counts as highlighted when its rank box is tinted anything other than white.
			if (lit != null && m[i].Groups[2].Value != "1, 1, 1, 1")
				lit.Add(row);
		}
		return rows;
	}

	[Fact]
	public void ImprovedBestIsInsertedAndListsShowRankedScores()
	{
		Process server = StartServer(out int port);
		try {
			Play.Start("menu", (DatasProfile.USER_NAME, "bob"), (DatasProfile.RUNNING_DISTANCE_BEST, 500),
				(DatasProfile.RUNNING_DISTANCE_LAST_WRITE, 100), (DatasProfile.SPLATTE_COUNT_BEST, 9), (DatasProfile.SPLATTE_COUNT_LAST_WRITE, 9));
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
			string read = Play.Run("click Button_HighScore", "wait 0.1", "show");
			// The best of 500 exceeds the last written 100, so it is inserted, and the last-write
			// value becomes 500.
			Assert.Contains("insert.php?list=Highway&user=bob&val=500", read);
			Assert.Contains("read.php?list=Prison", read);
			Assert.Contains("read.php?list=Falling", read);
			Assert.Equal(500, PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_LAST_WRITE));
			var lit = new List<string>();
			Assert.Equal(new[] { "1|bob|500" }, Rows(read, lit));
			Assert.Equal(new[] { "1|bob|500" }, lit);
			// Selecting Prison marks toolbar index 1, which Exit then saves.
			string prison = Play.Run("select Prison", "wait 0", "show");
			Assert.Contains("toolbar Highway|Prison|Falling selected 1", prison);
			Assert.Empty(Rows(prison));
			Play.Run("press Exit");
			Assert.Equal(1, PlayerPrefs.GetInt(DatasProfile.LAST_LIST_SELECTED));

			// a second player with no name yet: the name field, Submit, then his best ranks first
			Play.Start("menu", (DatasProfile.RUNNING_DISTANCE_BEST, 800));
			Assert.Contains("field \"player\"", Play.Run("click Button_HighScore", "wait 0", "show"));
			Play.Run("type amy", "press Submit", "wait 0.1");
			Assert.Equal("amy", PlayerPrefs.GetString(DatasProfile.USER_NAME));
			lit.Clear();
			Assert.Equal(new[] { "1|amy|800", "2|bob|500" }, Rows(Play.Run("show"), lit));
			Assert.Equal(new[] { "1|amy|800" }, lit);
			// Dragging up moves the scroll offset off 0.
			Assert.Matches(@"scroll 0 [1-9]", Play.Run("drag 400 300 0 -100", "show"));
		} finally {
			server.Kill();
			server.WaitForExit();
		}
	}

	[Theory]
	[InlineData("/09:@AZ[`az{ x_y-z", "09AZaz_x_yz")]
	[InlineData("abcdefghij!klmnopqrst!uvwxyz ABCDEFG", "abcdefghijklmnopqrstuvwxyz_ABC")]
	public void NameFieldKeepsLettersDigitsAndUnderscoresUpToThirty(string typed, string kept)
	{
		Play.Start("menu");
		Play.Run("click Button_HighScore", "type " + typed);
		Assert.Contains("field \"" + kept + "\"\n", Play.Run("wait 0", "show"));
	}
}
