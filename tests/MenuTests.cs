/*
 * Drives the menu scene: start and mode-button fades with the music following them, the sound,
 * music and control toggles saved in player prefs, best-score texts, level lockers, the statistics
 * panel, links, quitting and the web-player redirect. It then checks the unlock thresholds,
 * play-time formatting and the screen-scaled hit test directly. The helpers mix host text with
 * live state: the last drawn fade alpha, the music's volume, a component found by object name, and
 * a renderer's texture name.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The menu through the example's `menu` scene, then the rules it rests on.</summary>
public class MenuTests
{
	/// <summary>Starts the menu with the splatter and roof levels open.</summary>
	static void Unlocked()
	{
		// 7000 distance opens the splatter level and 200 kills open the roof level.
		Play.Start("menu", (DatasProfile.STAT_RUNNER_DISTANCE, 7000), (DatasProfile.STAT_SPLATER_KILL, 200));
	}

	/// <summary>The alpha of the last full-screen fade drawn on the shown screen.</summary>
	static float FadeAlpha(string shown)
	{
		// Only the last fade drawn on the screen counts, and the test fails if none was drawn.
		MatchCollection m = Regex.Matches(shown, @"texture fade_black -50 -50 850 530 alpha ([\d.]+)");
		Assert.NotEmpty(m);
		return float.Parse(m[m.Count - 1].Groups[1].Value, CultureInfo.InvariantCulture);
	}

	static float MusicVolume() { return Play.Find<Music>().audio.volume; }

	static T Named<T>(string name) where T : Component
	{
		// Unlike Seen.On, this returns null when no object has the name.
		foreach (T c in UnityEngine.Object.FindObjectsOfType(typeof(T)))
			if (c.name == name)
				return c;
		return null;
	}

	static string Texture(Renderer r) { return r.material.mainTexture.name; }

	[Theory]
	[InlineData("Button_Runner", "load_runner", "Load", "game_runner")]
	[InlineData("Button_Splatter", "load_splatter", "Load_splatter", "game_splatter")]
	[InlineData("Button_Roof", "load_roofrunner", "Load_roofrunner", "game_roofrunner")]
	public void ModeButtonFadesOutThroughItsLoaderIntoTheGame(string button, string load, string loader, string game)
	{
		Unlocked();
		// The menu opens fully black.
		Assert.Equal(1f, FadeAlpha(Play.Run("show")));
		float a = FadeAlpha(Play.Run("wait 0.5", "show"));
		Assert.InRange(a, 0.3f, 0.7f);
		// The music volume tracks the fade. For example, alpha 0.4 gives volume 0.6.
		Assert.Equal(1 - a, MusicVolume(), 2);
		// The fade-in turns itself off once done, about 1.1 s in.
		Assert.Contains("disabled: GUIFadeInOut", Play.Run("wait 0.6", "find FadeIn"));

		string clicked = Play.Run("wait 2", "click " + button);
		Assert.Contains("sound: button_click (" + button + ")", clicked);
		Assert.True(Named<Animation>(button).isPlaying);
		a = FadeAlpha(Play.Run("wait 0.5", "show"));
		Assert.InRange(a, 0.3f, 0.7f);
		Assert.Equal(1 - a, MusicVolume(), 2);

		string loaded = Play.Run("wait 0.6", "find " + loader);
		// The loader object survives the switch from the load scene into the game. It is still
		// there 0.8 s later and gone after 0.3 s more.
		Assert.Contains("scene: " + load + "\nscene: " + game + "\n" + loader + " at", loaded);
		Assert.Contains(loader + " at", Play.Run("wait 0.8", "find " + loader));
		Assert.Contains("no object " + loader, Play.Run("wait 0.3", "find " + loader));
	}

	[Fact]
	public void SoundToggleSavesMuteAndSilencesButtonsAndTheGame()
	{
		Play.Start("menu", (DatasProfile.SOUND_MUTE, 1));
		Assert.Equal("sound_off", Texture(Play.Find<Button_Sound>().renderer));
		// While muted, button clicks make no sound.
		Assert.DoesNotContain("sound:", Play.Run("click Button_Invert"));

		// Unmuting takes effect before the click sound, so this click is heard and the muting
		// click after it is not.
		Assert.Contains("sound: button_click (Button_Sound)", Play.Run("click Button_Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt(DatasProfile.SOUND_MUTE));
		Assert.Equal("sound_on", Texture(Play.Find<Button_Sound>().renderer));

		Assert.DoesNotContain("sound:", Play.Run("wait 0.5", "click Button_Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt(DatasProfile.SOUND_MUTE));
		Assert.Equal("sound_off", Texture(Play.Find<Button_Sound>().renderer));

		// the guy's swing, jump and hits, the enemies' touches and the broken parts stay silent
		string game = Play.Run("load game_runner", "wait 3", "key Space", "wait 0.5", "key UpArrow", "wait 7");
		// With sound muted, nothing comes from the guy, the enemies or any broken parts.
		Assert.DoesNotMatch(@"sound: \S+ \((Guy|Zombie\(Clone\)|\w+_parts\(Clone\))\)", game);
	}

	[Fact]
	public void MusicStartsUnlessMutedAndItsToggleFadesItOnAndOff()
	{
		Play.Start("menu", (DatasProfile.MUSIC_MUTE, 1));
		Assert.DoesNotContain("sound: music_menu", Play.Run("wait 2.5"));
		Assert.False(Play.Find<Music>().audio.isPlaying);
		Assert.Equal("music_off", Texture(Play.Find<Button_Music>().renderer));

		Assert.Contains("sound: music_menu (Music)", Play.Run("click Button_Music"));
		Assert.Equal(0, PlayerPrefs.GetInt(DatasProfile.MUSIC_MUTE));
		Assert.Equal("music_on", Texture(Play.Find<Button_Music>().renderer));
		Play.Run("wait 0.4");
		// The music fades in over about a second rather than jumping to full.
		Assert.InRange(MusicVolume(), 0.2f, 0.8f);
		Play.Run("wait 0.7");
		Assert.Equal(1f, MusicVolume(), 1);

		Play.Run("click Button_Music", "wait 0.4");
		Assert.Equal(1, PlayerPrefs.GetInt(DatasProfile.MUSIC_MUTE));
		Assert.Equal("music_off", Texture(Play.Find<Button_Music>().renderer));
		Assert.InRange(MusicVolume(), 0.2f, 0.8f);
		Play.Run("wait 0.7");
		// Muting fades the music out the same way.
		Assert.Equal(0f, MusicVolume(), 1);
	}

	[Fact]
	public void ControlFlipSwapsTheJoystickAndTheGamesVirtualButtons()
	{
		Play.Start("menu", (DatasProfile.FLIP_VIRTUAL_CONTROL, 0));
		Assert.Equal("joy_normal", Texture(Play.Find<Button_Invert>().joyRenderer));
		Play.Run("click Button_Invert");
		Assert.Equal(1, PlayerPrefs.GetInt(DatasProfile.FLIP_VIRTUAL_CONTROL));
		Assert.Equal("joy_flip", Texture(Play.Find<Button_Invert>().joyRenderer));

		string game = Play.Run("load game_runner", "show");
		// Flipped controls put the left button at x 580 and jump at x 230.
		Assert.Contains("texture button_left 580 360 100 100", game);
		Assert.Contains("texture button_jump 230 360 100 100", game);
	}

	[Fact]
	public void BestScoresShowTheSavedBests()
	{
		Play.Start("menu", (DatasProfile.RUNNING_DISTANCE_BEST, 1234), (DatasProfile.SPLATTE_COUNT_BEST, 56), (DatasProfile.ROOF_DISTANCE_BEST, 789));
		string shown = Play.Run("show");
		Assert.Contains("text ShowBestRunn: 1234\n", shown);
		Assert.Contains("text ShowBestSplatt: 56\n", shown);
		Assert.Contains("text ShowBestRoof: 789\n", shown);
	}

	[Fact]
	public void LockersHideTheLevelUntilTheTotalIsReached()
	{
		Play.Start("menu", (DatasProfile.STAT_RUNNER_DISTANCE, 6990), (DatasProfile.STAT_SPLATER_KILL, 250));
		string shown = Play.Run("find Button_Splatter", "find LockerInfo_Splatter", "find Button_Roof", "find LockerInfo_Roof", "show");
		Assert.Contains("Button_Splatter at (0.00, 3.00, 0.00) rot (0, 0, 0) inactive", shown);
		Assert.Contains("LockerInfo_Splatter at (0.00, 3.00, 0.30) rot (0, 0, 0) active", shown);
		// 6990 falls 10 short of 7000, so Splatter stays locked and its info shows 10. The roof
		// level opens on its own kill count.
		Assert.Contains("text txtInfo_Splatter: 10\n", shown);
		Assert.Contains("Button_Roof at (5.00, 3.00, 0.00) rot (0, 0, 0) active", shown);
		Assert.Contains("LockerInfo_Roof at (5.00, 3.00, 0.30) rot (0, 0, 0) inactive", shown);
		Assert.DoesNotContain("txtInfo_Roof", shown);
	}

	[Fact]
	public void StatisticsPanelShowsTotalsLocksButtonsAndClosesOnItsExit()
	{
		Play.Start("menu", (DatasProfile.STAT_TIME_PLAY_RUNNER, 100), (DatasProfile.STAT_TIME_PLAY_SPLATER, 25),
			(DatasProfile.STAT_RUNNER_DISTANCE, 4321), (DatasProfile.STAT_SPLATER_KILL, 12), (DatasProfile.STAT_ROOF_DISTANCE, 77));
		string shown = Play.Run("click Button_Statistics", "wait 0", "show");
		Assert.Contains("texture stats_bg 0 0 800 480 alpha 0.8", shown);
		// Runner and splatter times add up: 100 + 25 = 125 s, shown as 00:02:05.
		Assert.Contains("label \"00:02:05\" 420 85 200 30", shown);
		Assert.Contains("label \"4321\" 420 155 200 30", shown);
		Assert.Contains("label \"12\" 420 225 200 30", shown);
		Assert.Contains("label \"77\" 420 295 200 30", shown);
		// Buttons under the open panel ignore clicks.
		Assert.DoesNotContain("url:", Play.Run("click Button_MoreGames"));

		// The exit at 740,440 fades the panel. It still shows after 1 s and is gone 0.3 s later.
		Assert.Contains("label \"00:02:05\"", Play.Run("click 740 440", "wait 1", "show"));
		Assert.DoesNotContain("stats_bg", Play.Run("wait 0.3", "show"));
		Assert.Contains("url:", Play.Run("click Button_MoreGames"));
	}

	[Fact]
	public void LinksOpenTheirPagesAndStoresUseWindowOpenOnTheWeb()
	{
		Play.Start("menu");
		string opened = Play.Run("click Button_MoreGames", "click GoTo_Solvovex", "click Button_GetAndroid", "click Button_GetiOS");
		Assert.Contains("url: http://www.gamestudio.example/games.html", opened);
		Assert.Contains("url: http://www.arcadeportal.example/games/Arcade/", opened);
		Assert.Contains("url: https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID", opened);
		Assert.Matches(@"url: https://itunes\.apple\.com/us/app/\S+/idYOUR_IOS_APP_ID\?l=pl&ls=1&mt=8\n", opened);

		// On a web-player platform the store buttons run window.open in the page instead of
		// opening a URL.
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsWebPlayer");
		string web = Play.Run("wait 0.5", "click Button_GetAndroid", "click Button_GetiOS");
		Assert.DoesNotContain("url:", web);
		Assert.Contains("eval: window.open('https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID','_blank')", web);
		Assert.Matches(@"eval: window\.open\('https://itunes\.apple\.com/us/app/\S+/idYOUR_IOS_APP_ID\?l=pl&ls=1&mt=8','_blank'\)", web);
	}

	[Fact]
	public void ExitButtonQuits()
	{
		Play.Start("menu");
		Assert.Contains("sound: button_click (Button_Exit)\nquit", Play.Run("click Button_Exit"));
		Assert.True(PlayerLoop.HasQuit);
	}

	[Fact]
	public void WebPlayerOffThePortalLoadsTheLevel()
	{
		Play.Start("menu");
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", "OSXWebPlayer");
		Environment.SetEnvironmentVariable("UNITY_ABSOLUTE_URL", "http://www.arcadeportal.example/games/run.html");
		// On the portal's own host the menu stays; anywhere else the menu immediately loads
		// load_runner.
		Assert.DoesNotContain("load_runner", Play.Run("load menu", "wait 0.1"));
		Environment.SetEnvironmentVariable("UNITY_ABSOLUTE_URL", "http://copies.example/run.html");
		Assert.Contains("scene: menu\nscene: load_runner", Play.Run("load menu"));
	}

	[Theory]
	[InlineData(7000, 199)]
	[InlineData(6999, 200)]
	public void LocksOpenAtTheirThresholdAndShowTheLastOneNeeded(int distance, int kills)
	{
		Play.Start("menu", (DatasProfile.STAT_RUNNER_DISTANCE, distance), (DatasProfile.STAT_SPLATER_KILL, kills));
		string shown = Play.Run("find Button_Splatter", "find Button_Roof", "show");
		Assert.Contains("Button_Splatter at (0.00, 3.00, 0.00) rot (0, 0, 0) " + (distance >= 7000 ? "active" : "inactive"), shown);
		Assert.Contains("Button_Roof at (5.00, 3.00, 0.00) rot (0, 0, 0) " + (kills >= 200 ? "active" : "inactive"), shown);
		// Only the first locked level shows its info. For 7000 and 199, Roof needs 1 more kill;
		// for 6999 and 200, Splatter needs 1 more metre.
		Assert.Contains(distance >= 7000 ? "text txtInfo_Roof: 1\n" : "text txtInfo_Splatter: 1\n", shown);
		Assert.DoesNotContain(distance >= 7000 ? "txtInfo_Splatter" : "txtInfo_Roof", shown);
	}

	[Fact]
	public void PlayTimePastAnHourShowsHoursMinutesSeconds()
	{
		Play.Start("menu", (DatasProfile.STAT_TIME_PLAY_RUNNER, 3000), (DatasProfile.STAT_TIME_PLAY_SPLATER, 725));
		// 3000 + 725 = 3725 s, which is 1 h 2 min 5 s.
		Assert.Contains("label \"01:02:05\"", Play.Run("click Button_Statistics", "wait 0", "show"));
	}

	[Fact]
	public void ExitRectScalesWithTheScreenWidth()
	{
		Rect exit = new Rect(700, 420, 100, 60);
		Screen.width = 1600;
		Assert.True(GUIGameOver.IsContains(new Vector2(1495, 895), exit));
		Assert.False(GUIGameOver.IsContains(new Vector2(1295, 840), exit));
		Assert.False(GUIGameOver.IsContains(new Vector2(700, 420), exit));
		Screen.width = 400;
		Assert.True(GUIGameOver.IsContains(new Vector2(326, 196), exit));
		Assert.False(GUIGameOver.IsContains(new Vector2(700, 420), exit));
		// Puts the width back to the 800 that Play.Start sets, since Screen.width is shared static
		// state.
		Screen.width = 800;
	}

	[Fact]
	public void ButtonsIgnoreClicksWhileThePanelShows()
	{
		Unlocked();
		Play.Run("click Button_HighScore", "wait 0.5");
		// While the high-score panel is open, clicks on other buttons play nothing and start no
		// fade.
		Assert.DoesNotContain("sound:", Play.Run("click Button_Roof", "click Button_HighScore"));
		Assert.False(Named<Button>("Button_Roof").fadeOut.enabled);

		Play.Run("press Exit");
		// After Exit closes the panel, the same button responds.
		Assert.Contains("sound: button_click (Button_Roof)", Play.Run("click Button_Roof"));
		Assert.True(Named<Button>("Button_Roof").fadeOut.enabled);
	}
}
