using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void DeleteProfileDeletesEverySavedValue()
	{
		// Seeds one number and one text value, so the deletion must clear both kinds.
		Play.Start("menu", (DatasProfile.RUNNING_DISTANCE_BEST, 120), (DatasProfile.USER_NAME, "bob"));
		string shown = Play.Run("load delete_profile", "prefs");
		Assert.Contains("no saved prefs", shown);
		// Checks the stored prefs directly, not just the displayed message.
		Assert.Empty(PlayerPrefs.Saved());
	}
}
