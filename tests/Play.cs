using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts one of the example's scenes as the host does, with fresh saved values, and runs host
/// commands, returning what the host printed.</summary>
static class Play
{
	public static string Start(string scene, params (string key, object value)[] saved)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
		Environment.SetEnvironmentVariable("UNITY_ABSOLUTE_URL", null);
		PlayerLoop.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Button.lockButtons = false;
		UnityEngine.Random.seed = 1;
		foreach ((string key, object value) in saved)
		{
			if (value is int) PlayerPrefs.SetInt(key, (int)value);
			else PlayerPrefs.SetString(key, (string)value);
		}
		return Capture(() => Host.Start(scene));
	}

	public static string Run(params string[] lines)
	{
		return Capture(() => { foreach (string line in lines) Host.Run(line); });
	}

	static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { action(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// <summary>The first live object of the type.</summary>
	public static T Find<T>() where T : UnityEngine.Object
	{
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(T));
		return all.Length > 0 ? (T)all[0] : null;
	}
}
