/*
 * Drives the example's game scenes through host text commands and checks movement, sounds, saved
 * scores, pausing, level pieces, effects and edit-mode gizmos against what the host prints. Seen
 * turns that printed text into values. All and At read positions from "find" replies, Energy reads
 * the bar width from "show", and Count counts pattern hits. On bypasses the text and fetches a
 * live component for fields the host does not print. Each test first calls Play.Start, which sets
 * a fresh saved-values file, an 800 by 480 screen and random seed 1. Every later position and
 * timing check rests on that fixed start and on the waits that follow.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Reads what the host shows in the game scenes.</summary>
static class Seen
{
	/// <summary>
	/// Captures the three coordinates inside "at (x, y, z)". A reply such as "Guy at (0.00, 3.00,
	/// 0.00)" gives 0, 3 and 0, while "rot (0, 0, 5)" never matches because it lacks the "at"
	/// prefix.
	/// </summary>
	static readonly Regex position = new Regex(@"at \((\S+), (\S+), (\S+)\)");

	/// <summary>
	/// Invariant culture keeps the decimal point parsing the same on machines whose locale uses a
	/// comma.
	/// </summary>
	static float F(Group g) { return float.Parse(g.Value, CultureInfo.InvariantCulture); }

	/// <summary>Where `find` puts each object of the name.</summary>
	public static Vector3[] All(string name)
	{
		// Gives one vector per matching line, in the order the host printed them, and an empty
		// array when the reply is "no object".
		return position.Matches(Play.Run("find " + name))
			.Select(m => new Vector3(F(m.Groups[1]), F(m.Groups[2]), F(m.Groups[3]))).ToArray();
	}

	/// <summary>Where `find` puts the (first) object of the name.</summary>
	public static Vector3 At(string name)
	{
		Vector3[] all = All(name);
		// Failing here reports the missing name instead of an index error on the empty array.
		Assert.True(all.Length > 0, "no object " + name);
		return all[0];
	}

	/// <summary>
	/// Depends only on the prefix of the host's reply, so any reply that starts differently counts
	/// as present.
	/// </summary>
	public static bool Gone(string name) { return Play.Run("find " + name).StartsWith("no object"); }

	/// <summary>
	/// Counts non-overlapping matches of the pattern in text already captured, with no new host
	/// command.
	/// </summary>
	public static int Count(string shown, string pattern) { return Regex.Matches(shown, pattern).Count; }

	/// <summary>The width of the energy bar that `show` draws.</summary>
	public static float Energy()
	{
		// The captured group is the third number after the texture name, after x and y, which is
		// the width, matching the "texture name x y w h" layout seen elsewhere.
		Match m = Regex.Match(Play.Run("show"), @"texture energy_live \S+ \S+ (\S+)");
		return F(m.Groups[1]);
	}

	/// <summary>The component of the live object of the name.</summary>
	public static T On<T>(string name) where T : Component
	{
		// First throws when no live component has that name, so a missing object fails the test at
		// this call.
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().First(c => c.name == name);
	}
}

/// <summary>The game modes, each through the example's game scenes.</summary>
public class GameTests
{
	[Fact]
	public void GuyRunsAndSteersWithinTheTrackAndTheCameraFollows()
	{
		Play.Start("game_runner", (DatasProfile.FLIP_VIRTUAL_CONTROL, 1));
		Play.Run("wait 1.5");
		// After 1.5 s the guy has not yet moved forward along z.
		Assert.Equal(0f, Seen.At("Guy").z, 2);
		Play.Run("wait 1", "hold LeftArrow 1.5");
		// Holding left for 1.5 s is long enough to reach the clamp checked on the next line.
		Vector3 guy = Seen.At("Guy"), cam = Seen.At("Main Camera");
		Assert.InRange(guy.x, -3.59f, -3.5f);	// held at -3.5 each step, then one step's move at most
		Assert.Contains("rot (0, 0, 5)", Play.Run("find Guy"));
		// The camera trails 4.25 behind the guy on z, checked to one decimal.
		Assert.Equal(guy.z - 4.25f, cam.z, 1);
		// The camera follows 0.6 of the guy's x. For example, x of -3.5 allows a camera x from
		// -2.2 to -2.0.
		Assert.InRange(cam.x, guy.x * 0.6f - 0.1f, guy.x * 0.6f + 0.1f);
		string shown = Play.Run("show");
		// The distance label shows the integer part of z after a leading space.
		Assert.Contains("label \" " + (int)guy.z + "\"", shown);
		Assert.Contains("label \" 0\"", shown);
		Play.Run("touch 740 410 1");	// the right button where flipped controls put it (else jump)
		// Within the 1 s touch the guy moves more than 1.5 to the right of where the hold left
		// him.
		Assert.True(Seen.At("Guy").x > guy.x + 1.5f);
		// Over 20 samples 0.05 s apart, the camera never moves back on z and stays within 4.3 of
		// the guy's z.
		for (int i = 0; i < 20; i++)
		{
			Play.Run("wait 0.05");
			Vector3 now = Seen.At("Main Camera");
			Assert.True(now.z >= cam.z && now.z > Seen.At("Guy").z - 4.3f);
			cam = now;
		}
	}

	[Fact]
	public void GuyJumpsSlidesAndFallsFromAStep()
	{
		Play.Start("game_roofrunner");
		// The live Guy and its capsule are read directly, because collider heights never appear in
		// host text.
		Guy guy = Play.Find<Guy>();
		CapsuleCollider capsule = guy.GetComponent<CapsuleCollider>();
		// A 0.1 s up tap after 2.5 s, then 0.3 s of flight, must leave him above y 1 with a jump
		// sound.
		string shown = Play.Run("wait 2.5", "hold UpArrow 0.1", "wait 0.3");
		Assert.Matches(@"sound: jump[12] \(Guy\)", shown);
		Assert.True(Seen.At("Guy").y > 1f);
		// The capsule is 1 tall in the air, 1.8 running, 0.5 sliding, and back to 1.8 about 1.1 s
		// after the slide.
		Assert.Equal(1f, capsule.height);
		Assert.Contains("sound: fall (Guy)", Play.Run("wait 1"));
		Assert.Equal(0f, Seen.At("Guy").y, 1);
		Assert.Equal(1.8f, capsule.height);
		Assert.Contains("sound: slide (Guy)", Play.Run("key DownArrow"));
		Assert.Equal(0.5f, capsule.height);
		Play.Run("wait 1.1");
		Assert.Equal(1.8f, capsule.height);
		Assert.Equal(Guy.States.run, guy.State);
		shown = Play.Run("wait 7");	// past the step down at z 79, whose trigger drops him into the fall
		Assert.Contains("sound: fall (Guy)", shown);
		// He lands on the lower level at y -1.5.
		Assert.Equal(-1.5f, Seen.At("Guy").y, 1);
	}

	[Fact]
	public void SpacePunchesRightWithABatSoundAndAFistSwing()
	{
		Play.Start("game_runner");
		GuyAttack attack = Play.Find<GuyAttack>();
		// Two presses give only one bat sound, so the second press during the swing starts no new
		// attack.
		string shown = Play.Run("wait 0.5", "key Space", "key Space");
		Assert.Equal(1, Seen.Count(shown, @"sound: bat[12] \(Guy\)"));
		Assert.Equal(GuyAttack.Attack.rightHand, attack.attack);
		Assert.True(Seen.On<Animation>("hit_r_fist").IsPlaying("hit_r_fist_swing"));
		Play.Run("wait 0.5");
		// The attack returns to no within 0.5 s.
		Assert.Equal(GuyAttack.Attack.no, attack.attack);
	}

	[Fact]
	public void EnemiesStandThenChaseAndPunchesBreakThemIntoParts()
	{
		Play.Start("game_splatter");
		Vector3[] standing = Seen.All("Zombie(Clone)");
		Assert.Equal(6, standing.Length);	// 2 x 3 at the area of the piece joined at z 25
		// All six start within x -1 to 1 and z 38 to 42.
		Assert.All(standing, z => Assert.True(z.x >= -1 && z.x <= 1 && z.z >= 38 && z.z <= 42));
		Play.Run("wait 2");
		// Unchanged positions after 2 s show the enemies stand before they chase.
		Assert.Equal(standing, Seen.All("Zombie(Clone)"));
		string shown = Play.Run("wait 3.6");
		Vector3[] chasing = Seen.All("Zombie(Clone)");
		// This compares by index, so it relies on All returning the enemies in the same order.
		// Each one must have moved more than 0.5 toward lower z.
		Assert.All(chasing, (z, i) => Assert.True(z.z < standing[i].z - 0.5f));
		// Eight punches, 0.3 s apart, give the chasing enemies time to reach and touch the guy.
		for (int i = 0; i < 8; i++)
			shown += Play.Run("key Space", "wait 0.3");
		Assert.Matches(@"sound: zombie_touch[123] \(Zombie\(Clone\)\)", shown);
		int kills = Seen.Count(shown, @"sound: zombie_die[123] \(ZombieParts\(Clone\)\)");
		Assert.True(kills > 0);
		// Every die sound counts once in the saved current count and leaves exactly one parts
		// object.
		Assert.Equal(kills, PlayerPrefs.GetInt(DatasProfile.SPLATTE_COUNT_CURENT));
		Assert.Equal(kills, Seen.All("ZombieParts(Clone)").Length);
		Assert.Contains("label \" " + kills + "\"", Play.Run("wait 0.5", "show"));
		Play.Run("wait 3");
		// The broken parts are removed within 3 s.
		Assert.True(Seen.Gone("ZombieParts(Clone)"));
	}

	[Fact]
	public void PropsBreakOnceIntoPartsOrFlyOff()
	{
		Play.Start("game_runner");
		// The barrel's piece is already joined at start, with the barrel at z 52.
		Assert.Equal(52f, Seen.At("Barrel(Clone)").z, 2);
		Assert.True(Seen.Gone("Cone(Clone)"));	// its piece is not joined yet
		string shown = Play.Run("wait 8");
		// After 8 s the cone's piece has joined and the cone sits at z 63.
		Assert.Equal(63f, Seen.At("Cone(Clone)").z, 2);
		// Exactly one break sound shows the barrel breaks only once.
		Assert.Equal(1, Seen.Count(shown, @"sound: break \(Barrel_parts\(Clone\)\)"));
		Assert.True(Seen.Gone("Barrel(Clone)"));
		// The parts are pushed forward, past 53.
		Assert.True(Seen.At("part0").z > 53);
		Assert.Contains("sound: cone_hit (Cone(Clone))", Play.Run("wait 1.6"));
		// Being hit sends the cone, and then the crate, forward rather than breaking them.
		Assert.True(Seen.At("Cone(Clone)").z > 68);
		Assert.Contains("sound: crate_hit (Crate(Clone))", Play.Run("wait 1.4"));
		Assert.True(Seen.At("Crate(Clone)").z > 75);
		Play.Run("wait 2");
		// The parts and both thrown props are gone 2 s later.
		Assert.True(Seen.Gone("Barrel_parts(Clone)") && Seen.Gone("Cone(Clone)") && Seen.Gone("Crate(Clone)"));
	}

	[Fact]
	public void TouchingAnEnemyTakesEnergyAndBlinks()
	{
		Play.Start("game_runner");
		string shown = Play.Run("wait 5.5"), low = "", hat = "";
		// Twenty samples 0.05 s apart catch the blink, when the legs' skinned renderer and the
		// hat's renderer are disabled.
		for (int i = 0; i < 20; i++)
		{
			shown += Play.Run("wait 0.05");
			low += Play.Run("find guy_low");
			hat += Play.Run("find guy_hat");
		}
		Assert.Matches(@"sound: get_hit[12] \(Guy\)", shown);
		Assert.Contains("disabled: SkinnedMeshRenderer", low);
		Assert.Contains("disabled: BoxCollider, MeshRenderer", hat);
		// Mid-drain the bar is between 171 and 199.
		Assert.InRange(Seen.Energy(), 171, 199);
		Play.Run("hold RightArrow 0.4", "wait 2");	// off the barrel's way, past the 2 s
		// The energy settles at 170.
		Assert.Equal(170f, Seen.Energy(), 0);
		Assert.Contains("active: SkinnedMeshRenderer", Play.Run("find guy_low"));
		// The hat's renderer comes back on, but its box collider stays disabled.
		Assert.Contains("MeshRenderer; disabled: BoxCollider", Play.Run("find guy_hat"));
	}

	[Fact]
	public void WaterSplashesStopsTheCameraAndEndsTheRoofRun()
	{
		// The saved best of 50 and running total of 1000 are there to be replaced and added to.
		Play.Start("game_roofrunner", (DatasProfile.ROOF_DISTANCE_BEST, 50), (DatasProfile.STAT_ROOF_DISTANCE, 1000));
		string shown = Play.Run("wait 17");
		Assert.Contains("sound: splash (Water)", shown);
		Vector3 guy = Seen.At("Guy"), cam = Seen.At("Main Camera"), fountain = Seen.At("Fountain(Clone)");
		// The camera stops more than 5 behind the guy after the splash.
		Assert.True(cam.z < guy.z - 5);
		Assert.Equal(-2f, fountain.y, 2);
		Assert.True(Play.Find<Guy>().IsDie);
		// The run is the integer part of the guy's z. For example, z 140.7 gives a best and
		// current of 140 and a total of 1140.
		int run = (int)guy.z;
		Assert.Equal(run, PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_BEST));
		Assert.Equal(run, PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_CURENT));
		Assert.Equal(1000 + run, PlayerPrefs.GetInt(DatasProfile.STAT_ROOF_DISTANCE));
		// The hat is unparented and the head's rigidbody is no longer kinematic after the fall.
		Assert.Null(Seen.On<Transform>("guy_hat").parent);
		Assert.False(Seen.On<Rigidbody>("Bip01 Head").isKinematic);
		float cliner = Seen.At("GuyCliner").z;
		// Side enemies are only ahead of GuyCliner.
		Assert.All(Seen.All("Zombie_side(Clone)"), z => Assert.True(z.z > cliner));
		Play.Run("wait 3");
		// The camera stays put for 3 more s, and the fountain is removed.
		Assert.Equal(cam, Seen.At("Main Camera"));
		Assert.True(Seen.Gone("Fountain(Clone)"));
	}

	[Theory]
	[InlineData("200 420", "menu")]
	[InlineData("600 420", "load_runner")]
	public void GameOverShowsTheRunAndItsButtonsWork(string button, string scene)
	{
		Play.Start("game_runner");
		// Sixteen seconds is enough for the runner to hit a wall and bring up the game-over
		// screen.
		string shown = Play.Run("wait 16");
		Assert.Contains("sound: die_wall (Guy)", shown);
		Assert.Contains("sound: game_over (GUIGameOver)", shown);
		int run = PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_CURENT);
		Assert.True(run > 100);
		shown = Play.Run("show");
		// The title is drawn at 200,20, 400 by 100, at full alpha.
		Assert.Contains("texture game_over 200 20 400 100 alpha 1", shown);
		Assert.Contains("label \"" + run + "\" 420 175", shown);
		Assert.Contains("label \"0\" 420 245", shown);
		// A 0.3 s touch and a click on the middle button each open one share link with the run in
		// its text, so exactly two are expected.
		shown = Play.Run("touch 400 420 0.3", "wait 0.1", "click 400 420");
		Assert.Equal(2, Seen.Count(shown, "url: http://twitter.com/share\\?text=I ran " + run + " meters"));
		shown = Play.Run("click " + button, "wait 0.5");
		// The scene change is delayed. Nothing loads within 0.5 s, and the chosen scene loads in
		// the next 0.6 s.
		Assert.DoesNotContain("scene:", shown);
		Assert.Contains("scene: " + scene, Play.Run("wait 0.6"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeGoesOn()
	{
		Play.Start("game_runner");
		Play.Run("wait 2.5");
		Assert.Contains("sound: pause (GUIPause)", Play.Run("key Escape"));
		string[] moving = { "Guy", "ball", "FX_LineMover" };
		// Positions are snapshotted just after pausing and compared again after 1 s.
		Vector3[] at = moving.Select(Seen.At).ToArray();
		string shown = Play.Run("wait 1", "show");
		Assert.Equal(at, moving.Select(Seen.At));
		Assert.Contains("texture pause_title", shown);
		Assert.Contains("texture button_resume", shown);
		// Pausing drops the music to 0.
		Assert.Equal(0f, Seen.On<AudioSource>("Music").volume, 1);
		Play.Run("click 500 320", "wait 0.5");
		// Still frozen 0.5 s after Resume, so play restarts only after a delay.
		Assert.Equal(at, moving.Select(Seen.At));
		Play.Run("wait 0.3");
		// By 0.3 s later each of the three has moved.
		Assert.All(moving, (m, i) => Assert.NotEqual(at[i], Seen.At(m)));
		Vector3 guy = Seen.At("Guy");
		// A quick pause and resume leaves no delay worth noting, since the guy gains more than 1
		// on z in 0.2 s.
		Play.Run("key Escape", "key Escape", "wait 0.2");
		Assert.True(Seen.At("Guy").z > guy.z + 1);
		// Pausing, then clicking at 300,320, returns to the menu within 1.2 s.
		Assert.Contains("scene: menu", Play.Run("key Escape", "click 300 320", "wait 1.2"));
	}

	[Fact]
	public void GroundPiecesAreJoinedAheadAndRemovedOrRecycledBehind()
	{
		Play.Start("game_runner");
		// Pieces are 30 apart on z: the first joined at 25, the next at 55. The backgrounds sit at
		// x -9 and 9.
		Assert.Equal(new Vector3(0, 0, 25), Seen.At("lvl-01_1"));
		Assert.Equal(new Vector3(-9, 0, 25), Seen.At("background_left_1"));
		Play.Run("wait 6.5");
		// After 6.5 s the first runner piece is removed.
		Assert.True(Seen.Gone("lvl-01_0"));
		Assert.Equal(new Vector3(0, 0, 55), Seen.At("lvl-01_2"));
		Assert.Equal(new Vector3(9, 0, 55), Seen.At("background_right_2"));

		Play.Start("game_roofrunner");
		// In the roof run the same name later sits at z 145 and y -1.5, so this piece is recycled
		// ahead. The start pieces are removed instead.
		Assert.Equal(new Vector3(0, 0, 25), Seen.At("lvl-01_0"));
		Play.Run("wait 14");
		Assert.True(Seen.Gone("lvl-00_0") && Seen.Gone("bg_start"));
		Assert.Equal(new Vector3(0, -1.5f, 145), Seen.At("lvl-01_0"));
	}

	[Fact]
	public void EffectsMoveSwingSpinPulseAndWave()
	{
		Play.Start("game_runner");
		string[] moving = { "FX_LineMover", "ball", "platform" };
		// Start positions, the lamp's printed state and the light's intensity are compared after
		// 0.5 s.
		Vector3[] at = moving.Select(Seen.At).ToArray();
		string lamp = Play.Run("find fxRotate");
		Light light = Play.Find<Light>();
		float intensity = light.intensity;
		Play.Run("wait 0.5");
		Assert.Equal(new Vector3(3.5f, 1, 30), Seen.At("FX_LineMover"));	// moving since its piece was joined
		Assert.All(moving, (m, i) => Assert.NotEqual(at[i], Seen.At(m)));
		Assert.NotEqual(lamp, Play.Run("find fxRotate"));
		// The light pulses.
		Assert.NotEqual(intensity, light.intensity);

		Play.Start("game_roofrunner");
		Mesh water = Seen.On<MeshFilter>("FX_Wave").mesh;
		// Vertex 6 of the water mesh moves while vertex 0 stays at 0.
		float y = water.vertices[6].y;
		string sign = Play.Run("find sign");
		Play.Run("wait 0.5");
		Assert.NotEqual(y, water.vertices[6].y);
		Assert.Equal(0f, water.vertices[0].y);
		Vector2 uv = Seen.On<MeshRenderer>("FX_Wave").material.GetTextureOffset("_MainTex");
		// After 0.5 s the texture offset is 0.05 along x.
		Assert.Equal(0.05f, uv.x, 2);
		Assert.NotEqual(sign, Play.Run("find sign"));
		// The fall helper is a 4-vertex quad with a colli_view material.
		Assert.Equal(4, Seen.On<MeshFilter>("fall").mesh.vertices.Length);
		Assert.StartsWith("colli_view", Seen.On<MeshRenderer>("fall").material.name);
		GameObject view = new GameObject("view");	// a child with no box collider before one with
		new GameObject("label").transform.parent = view.transform;
		BoxCollider box = new GameObject("box").AddComponent<BoxCollider>();
		box.transform.parent = view.transform;
		view.AddComponent<Fx_ColliView2>();
		Play.Run("wait 0.1");
		// The box child gets the 4-vertex mesh even though a child without a collider comes before
		// it.
		Assert.Equal(4, box.GetComponent<MeshFilter>().mesh.vertices.Length);

		Play.Start("menu");
		Animation zombie = Seen.On<Animation>("BgZombe");
		Play.Run("wait 1");
		// One second into the menu, the idle animation is at 0.6.
		Assert.Equal(0.6f, zombie["zombie_idle"].time, 1);
	}

	[Fact]
	public void GizmosDrawTheHelpersAndInsertsKeepOnePreviewInEditMode()
	{
		Play.Start("game_runner");
		string drawn = Play.Run("edit game_runner", "gizmos", "gizmos");	// the second keeps the previews
		Assert.Contains("cube (0, 0, 25) size (0.3, 0.3, 0.3) color (0, 1, 1, 1)", drawn);	// a ground locker
		Assert.Contains("wiresphere (-4, 3, 17) radius 1 color (0, 0, 1, 1)", drawn);	// fxRotate's path
		Assert.Contains("cube (100, 0, 15) size (2, 0.1, 4) color (1, 0, 0, 0.5)", drawn);	// an enemy area
		Assert.Contains("icon insert (100, 0.5, 27)", drawn);
		const string preview = "Barrel(Clone) [IS ONLY TO THE EDIT HELPER]";
		Assert.Equal(new[] { new Vector3(100, 0, 27), new Vector3(100, 0, 128) }, Seen.All(preview));	// one an insert
		Play.Run("wait 0.1");
		// The previews are removed as soon as play time advances.
		Assert.True(Seen.Gone(preview));

		drawn = Play.Run("edit game_roofrunner", "gizmos");
		Assert.Contains("cube (300, -0.5, 12) size (10, 1, 24) color (0, 0, 1, 0.2)", drawn);	// ground, blue
		Assert.Contains("cube (300, 1, 25.2) size (10, 2, 1) color (1, 1, 0, 0.2)", drawn);	// fall, yellow
		Assert.Contains("cube (300, -0.5, 27) size (10, 0.8, 6) color (0.1, 1, 0, 0.2)", drawn);	// any other
	}
}
