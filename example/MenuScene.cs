// The `menu` scene: a camera looking at a wall of 3D buttons (box colliders hit by the mouse ray),
// best scores, level lockers, the statistics and high-score panels, music and fades.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A menu button: collider, renderer, press animation (not played on start) and click sound.</summary>
	static T Btn<T>(string name, float x, float y, float w = 2f, float h = 1f) where T : MonoBehaviour
	{
		// Buttons stand at z 0 in front of the camera at z -10. The collider is w x h and 0.2
		// deep, and the texture is the lowercased name, for example button_runner.
		GameObject go = Go(name, null, x, y, 0);
		Box(go, Vector3.zero, V(w, h, 0.2f));
		Rend<MeshRenderer>(go, name.ToLower());
		Anim(go, Clip("button_press", 0.3f)).playAutomatically = false;
		Sound(go, "button_click", 0.2f);
		return Add<T>(go);
	}

	/// <summary>The lock sign shown instead of a level button, with its count text.</summary>
	static TextMesh LockerInfo(string name, float x, out GameObject info)
	{
		// The sign sits 0.3 m behind the button row at y 3 and starts inactive. The out parameter
		// lets the caller write it straight into its lockerInfo field.
		info = Go("LockerInfo_" + name, null, x, 3, 0.3f);
		Rend<MeshRenderer>(info, "locker");
		info.SetActive(false);
		return Text(Go("txtInfo_" + name, info, 0, -0.4f, 0), "");
	}

	static void Best<T>(string name, float x) where T : MonoBehaviour
	{
		// The best-score text sits at y 1.8, below its level button at y 3, and starts empty.
		GameObject go = Go(name, null, x, 1.8f, 0);
		Text(go, "");
		Add<T>(go);
	}

	static void Menu()
	{
		Cam(0, 0, -10);
		AudioSource music = MusicSource("music_menu");
		Fade("FadeIn", GUIFadeInOut.Fade.FadeIn, null, music);

		// Each level button gets its own disabled fade-out to its loader scene, and all of them
		// share the menu music.
		Btn<Button>("Button_Runner", -5, 3, 3.5f, 1.5f).fadeOut = Fade("FadeOut_Runner", GUIFadeInOut.Fade.FadeOut, "load_runner", music);
		Button splatter = Btn<Button>("Button_Splatter", 0, 3, 3.5f, 1.5f);
		splatter.fadeOut = Fade("FadeOut_Splatter", GUIFadeInOut.Fade.FadeOut, "load_splatter", music);
		Button roof = Btn<Button>("Button_Roof", 5, 3, 3.5f, 1.5f);
		roof.fadeOut = Fade("FadeOut_Roof", GUIFadeInOut.Fade.FadeOut, "load_roofrunner", music);
		// The two lockers go on the Splatter and Roof button objects themselves; the Runner button
		// has none.
		var prison = Add<Locker_Prision_outBreak>(splatter.gameObject);
		prison.txtInfo = LockerInfo("Splatter", 0, out prison.lockerInfo);
		var roofLock = Add<Locker_Roof>(roof.gameObject);
		roofLock.txtInfo = LockerInfo("Roof", 5, out roofLock.lockerInfo);
		Best<ShowBestRunn>("ShowBestRunn", -5);
		Best<ShowBestSplatt>("ShowBestSplatt", 0);
		Best<ShowBestRoof>("ShowBestRoof", 5);

		var sound = Btn<Button_Sound>("Button_Sound", -7.5f, 0);
		sound.imageOn = Tex("sound_on");
		sound.imageOff = Tex("sound_off");
		var musicButton = Btn<Button_Music>("Button_Music", -5, 0);
		musicButton.imageOn = Tex("music_on");
		musicButton.imageOff = Tex("music_off");
		// Music is the component that MusicSource added next to this AudioSource.
		musicButton.music = music.GetComponent<Music>();
		var invert = Btn<Button_Invert>("Button_Invert", -2.5f, 0);
		invert.joyNormal = Tex("joy_normal");
		invert.joyFlip = Tex("joy_flip");
		// The joystick picture is a child 1 m below the invert button and starts with joy_normal.
		invert.joyRenderer = Rend<MeshRenderer>(Go("joystick", invert.gameObject, 0, -1, 0), "joy_normal");
		Btn<Button_Statistics>("Button_Statistics", 0, 0).statistics = Stats();
		Btn<Button_HighScore>("Button_HighScore", 2.5f, 0).highScore = HighScores();
		Btn<Button_MoreGames>("Button_MoreGames", 5, 0);
		Btn<Button_Exit>("Button_Exit", 7.5f, 0);
		Btn<GoTo_Solvovex>("GoTo_Solvovex", -5, -2.5f);
		Btn<Button_GetAndroid>("Button_GetAndroid", 0, -2.5f);
		Btn<Button_GetiOS>("Button_GetiOS", 5, -2.5f);

		GameObject zombie = Go("BgZombe", null, -8, -4.5f, 2);
		Rend<SkinnedMeshRenderer>(zombie, "zombie");
		Anim(zombie, Clip("zombie_idle", 1.5f, true));
		Add<BgZombe>(zombie).animSpeed = 0.6f;
		Add<CheckWeb>(Go("CheckWeb")).levName = "load_runner";
	}

	static Statistics Stats()
	{
		GameObject go = Go("Statistics");
		Anim(go, Clip("showStats", 0.5f), Clip("exitStats", 0.5f));
		var s = Add<Statistics>(go);
		// Both panels start disabled; their buttons hold them in their fields.
		s.enabled = false;
		s.bgPos = new Rect(400, 240, 800, 480);
		s.bgAlfa = 0.8f;
		s.bgImage = Tex("stats_bg");
		s.gameTimePos = new Rect(250, 100, 200, 50);
		s.gameTimeImg = Tex("stats_time");
		s.distancsRunnerPos = new Rect(250, 170, 200, 50);
		s.distancsRunnerImg = Tex("stats_runner");
		s.killSplatterPos = new Rect(250, 240, 200, 50);
		s.killSplatterImg = Tex("stats_splatter");
		s.distancsRoofPos = new Rect(250, 310, 200, 50);
		s.distancsRoofImg = Tex("stats_roof");
		s.exitPos = new Rect(700, 420, 100, 60);
		s.exitImg = Tex("stats_exit");
		s.gameTimeAlfa = s.distancsRunnerAlfa = s.killSplatterAlfa = s.distancsRoofAlfa = s.exitAlfa = 1;
		s.txtTime = new Rect(420, 85, 200, 30);
		s.txtRunner = new Rect(420, 155, 200, 30);
		s.txtSplater = new Rect(420, 225, 200, 30);
		s.txtRoof = new Rect(420, 295, 200, 30);
		return s;
	}

	static HighScore HighScores()
	{
		var h = Add<HighScore>(Go("HighScore"));
		h.enabled = false;
		h.colorA = Tex("row_a");
		h.colorB = Tex("row_b");
		h.bgImage = Tex("highscore_bg");
		h.selectColor = Color.yellow;
		h.tableColor = Color.white;
		return h;
	}
}
