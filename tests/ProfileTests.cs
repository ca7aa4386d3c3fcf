using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProfileTests
{
	[Fact]
	public void DeleteProfileDeletesEverySavedValueWhenItStarts()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		PlayerLoop.Reset();
		PlayerPrefs.SetInt(DatasProfile.RUNNING_DISTANCE_BEST, 120);
		PlayerPrefs.SetString(DatasProfile.USER_NAME, "bob");
		PlayerLoop.AddScene("delete_profile", () => new GameObject("profile").AddComponent<DeleteProfile>());
		PlayerLoop.Load("delete_profile");
		PlayerLoop.Frame();
		Assert.Empty(PlayerPrefs.Saved());
	}
}
