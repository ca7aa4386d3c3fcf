/*
 * Checks the game's rules through the stub player loop: the order in which ground pieces are
 * joined, which attack breaks an enemy, how a finished run updates saved scores, and which wall
 * contact kills the guy. Each test starts a scene with Play.Start and advances it with Play.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the game modes rest on.</summary>
public class GameRuleTests
{
	/// <summary>
	/// The parent is set before the local position, so z is measured from the parent even though
	/// assigning a parent keeps the world pose.
	/// </summary>
	static GameObject Go(string name, float z, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, 0, z);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	[Fact]
	public void GroundPiecesComeByLevelThenNumberAndTheLastLevelIsRecycled()
	{
		PlayerLoop.AddScene("ground_order", () =>
		{
			int i = 0;
			// Only lvl-01_0 sits at z 0. The other five are parked at -100 through -500 in list
			// order, so their place never decides which one comes next.
			foreach (string name in new[] { "lvl-10_1", "lvl-10_0", "lvl-01_10", "lvl-02_0", "lvl-01_2", "lvl-01_0" })
			{
				GameObject piece = Go(name, name == "lvl-01_0" ? 0 : -100 * ++i, null, Tags.GROUND_BUNGLE);	// the first where the run starts
				Go("LockerFirst", 0, piece);
				Go("LockerSecond", 30, piece);
			}
			var mover = new GameObject("GroundMover").AddComponent<GroundMover>();
			foreach (string side in new[] { Tags.BACKGROUND_LEFT, Tags.BACKGROUND_RIGHT })
			{
				GameObject bg = Go(side, 0, null, side);
				Go("locker", 30, bg);
				Go("locker", 30, Go(side + "_next", 30, null, side));
				if (side == Tags.BACKGROUND_LEFT) mover.fristBgLeft = bg;
				else mover.firstBgRight = bg;
			}
		});
		Play.Start("ground_order");
		Transform mover = Play.Find<GroundMover>().transform;
		var joined = new System.Collections.Generic.List<string>();
		// Each pass reads which piece starts at 30 k. It then moves the mover just past that join
		// and runs a quarter second so the next piece is placed. The first pass expects a piece
		// already at 30.
		for (int k = 1; k <= 6; k++)
		{
			// the newest piece starts where the one before it ends: at 30 k
			GameObject newest = GameObject.FindGameObjectsWithTag(Tags.GROUND_BUNGLE)
				.FirstOrDefault(g => Vector3.Distance(g.transform.position, new Vector3(0, 0, 30 * k)) < 0.01f);
			joined.Add(newest == null ? "none" : newest.name);
			mover.position = new Vector3(0, 0, 30 * k + 1);
			Play.Run("wait 0.25");
		}
		// Within a level, pieces follow their number as a number (2 before 10). Levels go 01, 02,
		// 10, and after lvl-10_1 the last level starts again at lvl-10_0.
		Assert.Equal(new[] { "lvl-01_2", "lvl-01_10", "lvl-02_0", "lvl-10_0", "lvl-10_1", "lvl-10_0" }, joined);
	}

	[Theory]
	[InlineData("guy_hit_hand_l", null, true)]
	[InlineData("guy_hit_hand_l", "guy_punch_l", false)]
	[InlineData("guy_hit_hand_r", "guy_punch_r", true)]
	[InlineData("guy_hit_hand_r", null, false)]
	[InlineData("guy_hit_fit", "guy_jump_kick", true)]
	[InlineData("guy_hit_fit", "guy_slide", true)]
	[InlineData("guy_hit_fit", "guy_punch_r", false)]
	public void OnlyTheMatchingAttackBreaksAnEnemy(string tag, string clip, bool breaks)
	{
		foreach (string scene in new[] { "game_splatter", "game_roofrunner" })
		{
			Play.Start(scene);
			Play.Run("wait 0.1");
			// The right fist and foot use the guy's colliders found by name. The left hand uses a
			// new object with the tag and a BoxCollider.
			Collider hitter = tag == Tags.GUY_HIT_HAND_R ? Seen.On<Collider>("hit_r_fist")
				: tag == Tags.GUY_HIT_FIT ? Seen.On<Collider>("hit_r_foot") : Go("hit_l", 0, null, tag).AddComponent<BoxCollider>();
			if (clip != null)
				Seen.On<Animation>("guy anim").Play(clip);
			Component enemy = scene == "game_splatter" ? (Component)Play.Find<Zombie>() : Play.Find<Zombie_side>();
			enemy.SendMessage("OnTriggerStay", hitter);
			Play.Run("wait 0.05");
			// A broken enemy must compare equal to null, leave a ZombieParts clone and log a
			// zombie_die sound.
			Assert.Equal(breaks, enemy == null);
			Assert.Equal(breaks, !Seen.Gone("ZombieParts(Clone)"));
			Assert.Equal(breaks, PlayerLoop.Events.Any(e => e.StartsWith("sound: zombie_die")));
		}
	}

	[Theory]
	[InlineData("game_runner")]
	[InlineData("game_splatter")]
	[InlineData("game_roofrunner")]
	public void AWorseRunKeepsTheBestSetsTheCurrentAndAddsToTheTotals(string level)
	{
		string best = DatasProfile.RUNNING_DISTANCE_BEST, current = DatasProfile.RUNNING_DISTANCE_CURENT,
			total = DatasProfile.STAT_RUNNER_DISTANCE, time = DatasProfile.STAT_TIME_PLAY_RUNNER;
		if (level == "game_splatter")
		{
			best = DatasProfile.SPLATTE_COUNT_BEST; current = DatasProfile.SPLATTE_COUNT_CURENT;
			total = DatasProfile.STAT_SPLATER_KILL; time = DatasProfile.STAT_TIME_PLAY_SPLATER;
		}
		else if (level == "game_roofrunner")
		{
			best = DatasProfile.ROOF_DISTANCE_BEST; current = DatasProfile.ROOF_DISTANCE_CURENT;
			total = DatasProfile.STAT_ROOF_DISTANCE; time = null;
		}
		// With best 500 and total 1000, a run of 1 to 499 is worse than the best, but it must
		// still become the current score and add to the total.
		Play.Start(level, (best, 500), (current, 300), (total, 1000), (DatasProfile.STAT_TIME_PLAY_RUNNER, 60),
			(DatasProfile.STAT_TIME_PLAY_SPLATER, 60));
		Play.Run("wait 4");
		for (int i = 0; i < 8; i++)	// punches at the enemies on the way: kills count in splatter
			Play.Run("key Space", "wait 0.3");
		Guy guy = Play.Find<Guy>();
		guy.SendMessage("TakeEnergy", 1f);	// no energy left: the run ends
		Play.Run("wait 0.1");
		// Splatter counts kills, read back from its current key. The other modes use the guy's z,
		// cut to an int.
		int run = level == "game_splatter" ? PlayerPrefs.GetInt(current) : (int)guy.transform.position.z;
		Assert.InRange(run, 1, 499);
		Assert.Equal(500, PlayerPrefs.GetInt(best));
		Assert.Equal(run, PlayerPrefs.GetInt(current));
		Assert.Equal(1000 + run, PlayerPrefs.GetInt(total));
		if (time != null)
			Assert.Equal(60 + (int)Time.time, PlayerPrefs.GetInt(time));
	}

	[Theory]
	[InlineData(25, true)]
	[InlineData(35, false)]
	public void AContactWithin30DegreesOfBackKills(float angle, bool dies)
	{
		Play.Start("game_runner");
		Play.Run("wait 0.1");
		Guy guy = Play.Find<Guy>();
		// Tilting Vector3.back about the x axis puts the contact normal that many degrees off
		// straight back: 25 is within the 30 degree limit, 35 is not.
		Vector3 normal = Quaternion.AngleAxis(angle, Vector3.right) * Vector3.back;
		guy.OnCollisionStay(new Collision { gameObject = GameObject.FindWithTag(Tags.COLLI_GROUND),
			contacts = new[] { new ContactPoint { normal = normal } } });
		Play.Run("wait 0.1");
		Assert.Equal(dies, guy.IsDie);
		Assert.Equal(dies, PlayerLoop.Events.Contains("sound: die_wall (Guy)"));
	}
}
