// The game scenes `game_runner`, `game_splatter` (GroundMover ground, Zombie enemies) and
// `game_roofrunner` (GroundAdd / GroundDelete / GroundBunglePackage roofs, Zombie_side enemies,
// water). The guy stands at the origin on ground boxes whose top is y 0 and runs +z; ground pieces
// are 30 m long, lvl-NN_M, joined LockerFirst to LockerSecond.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds one game scene from shared parts: music, fades, the guy, his menus, the camera and
	/// then the ground. load names the loader scene that FadeOut_Again goes to, so game_splatter
	/// replays through load_splatter. splatter only reaches RunnerGround, and roof chooses
	/// RoofGround instead of it.
	/// </summary>
	static void Game(string load, bool splatter, bool roof)
	{
		// The one music source is passed to all three fades and to the pause menu.
		AudioSource music = MusicSource("music_game");
		Fade("FadeIn", GUIFadeInOut.Fade.FadeIn, null, music);
		// Fade enables only a FadeIn, so both fade-outs exist disabled and load nothing until a
		// menu turns one on: back goes to menu, again to the loader scene named by load.
		GUIFadeInOut back = Fade("FadeOut_Back", GUIFadeInOut.Fade.FadeOut, "menu", music);
		GUIFadeInOut again = Fade("FadeOut_Again", GUIFadeInOut.Fade.FadeOut, load, music);
		Add<AdmobStarter>(Go("Admob", null, 0, 0, 0, "adm"));
		GameObject light = Go("Light", null, 0, 10, 0);
		Add<Light>(light);
		Add<example>(light).duration = 2;

		// The guy is made before the pause menu, so that his Update (Escape pauses) runs before
		// GUIPause's (Escape resumes) in a frame.
		Guy guy = MakeGuy();
		// MakeGuy returns only the Guy, but GuyGUI sits on the same object, so it is fetched from
		// there to wire in both menus.
		GuyGUI gui = guy.GetComponent<GuyGUI>();
		gui.guiPause = PauseMenu(back, music);
		gui.guiGameOver = GameOverMenu(back, again);
		// With the guy at the origin, the camera starts 2.2 m up and 4.25 m behind him.
		GameObject cam = Cam(0, 2.2f, -4.25f);
		Add<CameraControl>(cam).guyControl = guy;
		// GuyCliner is a child of the camera, 4 m further back (world z -8.25 at the start). It is
		// a 20 x 10 x 1 trigger, and its kinematic Rigidbody lets it move with the camera instead
		// of falling.
		GameObject cliner = Go("GuyCliner", cam, 0, 0, -4);
		Box(cliner, Vector3.zero, V(20, 10, 1), true);
		Body(cliner, true);
		Add<GuyCliner>(cliner);
		if (roof)
			RoofGround(cam);
		else
			RunnerGround(cam, splatter);
	}

	/// <summary>
	/// The root has a non-kinematic body and a 1.8 m capsule; Capsule centres it at 0.9, so its
	/// bottom rests at y 0. Under it go the animated child with ragdoll bones and two weapons, the
	/// renderers, then the behaviours and the GUI fields. Sound clips keep the 0.5 s default length
	/// unless one is given.
	/// </summary>
	static Guy MakeGuy()
	{
		GameObject g = Go("Guy");
		Body(g, false);
		Capsule(g, 1.8f, 0.3f);
		Sound(g, "guy", 0.1f);
		var s = Add<GuySound>(g);
		s.bat1 = Snd("bat1"); s.bat2 = Snd("bat2"); s.dieCar = Snd("die_car", 1); s.dieWall = Snd("die_wall", 1);
		s.fall = Snd("fall"); s.getHit1 = Snd("get_hit1"); s.getHit2 = Snd("get_hit2"); s.jump1 = Snd("jump1");
		s.jump2 = Snd("jump2"); s.jumpKick = Snd("jump_kick"); s.kickSlideHit = Snd("kick_slide_hit");
		s.slide = Snd("slide"); s.water = Snd("water", 1);

		GameObject anim = Go("guy anim", g);
		// Anim makes the first clip the default, so guy_run, the only looping clip here, is the
		// default clip.
		Anim(anim, Clip("guy_run", 0.8f, true), Clip("guy_jump_up", 0.5f), Clip("guy_jump_down", 0.6f),
			Clip("guy_squat", 0.3f), Clip("guy_punch_l", 0.5f), Clip("guy_punch_r", 0.5f),
			Clip("guy_jump_kick", 0.6f), Clip("guy_slide", 1f), Clip("guy_hit", 0.5f));
		// Ragdoll bones (kinematic until death) under the spine that the punches mix on.
		GameObject spine = Go("Bip01 Spine", Go("Bip01 bioderko", Go("Bip01", anim, 0, 1, 0)));
		// Each Bone is kinematic and keeps its place until something changes that. Offsets are
		// local to the spine, which sits 1 m above the guy's root through Bip01.
		Bone("Bip01 Spine1", spine, 0, 0.3f);
		Bone("Bip01 Head", spine, 0, 0.65f);
		// The hat bone is kept so that its MeshRenderer can be handed to GuyInviolability below.
		GameObject hat = Bone("guy_hat", spine, 0, 0.95f);
		// The fist hangs off the right upper arm bone and the foot off the right thigh bone, 0.1 m
		// lower. Each weapon carries its own tag.
		Weapon("hit_r_fist", Bone("Bip01 R UpperArm", spine, 0.35f, 0.3f), 0, Tags.GUY_HIT_HAND_R);
		Weapon("hit_r_foot", Bone("Bip01 R Thigh", spine, 0.15f, -0.5f), -0.1f, Tags.GUY_HIT_FIT);
		GameObject low = Go("guy_low", anim);
		Rend<SkinnedMeshRenderer>(low, "guy");
		Add<GuyInviolability>(low).hat = Rend<MeshRenderer>(hat, "guy_hat");
		// The shadow sits 0.01 m above the ground top at y 0.
		Rend<MeshRenderer>(Go("Shadow", g, 0, 0.01f, 0), "shadow");

		Guy guy = Add<Guy>(g);
		Add<GuyAttack>(g);
		Add<GuyDie>(g);
		var gui = Add<GuyGUI>(g);
		gui.imgGuiEnergy = Tex("energy_bg");
		gui.imgEnergyLive = Tex("energy_live");
		gui.imgPause = Tex("pause");
		gui.imgJump = Tex("button_jump");
		gui.imgSlide = Tex("button_slide");
		gui.imgHit = Tex("button_hit");
		gui.imgMoveL = Tex("button_left");
		gui.imgMoveR = Tex("button_right");
		// The GUI rects use the 800 x 480 layout that the joyZone and the menus' backgrounds also
		// use. The pause image starts at x 740 and is 50 wide, so it ends 10 px from the right
		// edge.
		gui.imgGuiEPos = new Rect(10, 10, 220, 40);
		gui.energyPosition = new Rect(20, 20, 200, 20);
		gui.imgELivePos = new Rect(0, 0, 200, 20);
		gui.imgPausePos = new Rect(740, 10, 50, 50);
		gui.txtPos = new Rect(360, 10, 120, 30);
		gui.txtKilledZombie = new Rect(360, 40, 120, 30);
		// Virtual buttons in the bottom band: moves on the left, hit/slide/jump on the right; flipped mirrors them.
		gui.joyZone = new Rect(0, 350, 800, 130);
		// In the normal layout the moves are at x 10 and 120, and hit, slide and jump at 470, 580
		// and 690, each 100 px wide with 10 px gaps. The F set puts hit, slide and jump at 10, 120
		// and 230, and the moves at 580 and 690.
		gui.buttonMoveLPosition = new Rect(10, 10, 100, 100);
		gui.buttonMoveRPosition = new Rect(120, 10, 100, 100);
		gui.buttonHitPosition = new Rect(470, 10, 100, 100);
		gui.buttonSlidePosition = new Rect(580, 10, 100, 100);
		gui.buttonJumpPosition = new Rect(690, 10, 100, 100);
		gui.buttonHitPositionF = new Rect(10, 10, 100, 100);
		gui.buttonSlidePositionF = new Rect(120, 10, 100, 100);
		gui.buttonJumpPositionF = new Rect(230, 10, 100, 100);
		gui.buttonMoveLPositionF = new Rect(580, 10, 100, 100);
		gui.buttonMoveRPositionF = new Rect(690, 10, 100, 100);
		return guy;
	}

	/// <summary>
	/// A ragdoll bone is a kinematic body with a 0.25 m cube collider at (x, y, 0) under its
	/// parent. Callers add anything else.
	/// </summary>
	static GameObject Bone(string name, GameObject parent, float x, float y)
	{
		GameObject b = Go(name, parent, x, y, 0);
		Body(b, true);
		Box(b, Vector3.zero, V(0.25f, 0.25f, 0.25f));
		return b;
	}

	/// <summary>A hit trigger reaching 1.2 m ahead of the guy, with its swing animation and hit sounds.</summary>
	static void Weapon(string name, GameObject bone, float y, string tag)
	{
		// The box is 1.2 m long and centred 0.7 m ahead of the bone, so it spans 0.1 m to 1.3 m in
		// front of it. y lowers it, as the foot's -0.1 does.
		GameObject w = Go(name, bone, 0, y, 0.7f, tag);
		Box(w, Vector3.zero, V(0.6f, 0.7f, 1.2f), true);
		Sound(w, "swing", 0.3f);
		// The swing clip takes the weapon's name, for example hit_r_fist_swing, and is not played
		// on start.
		Anim(w, Clip(name + "_swing", 0.3f)).playAutomatically = false;
		var s = Add<GuyWeaponSound>(w);
		s.hit1 = Snd("weapon_hit1");
		s.hit2 = Snd("weapon_hit2");
	}

	/// <summary>
	/// The pause menu starts disabled. backClip is one object given both to the Animation and to
	/// animButtonBack, so both refer to the same clip. The show and resume clips are only in the
	/// Animation.
	/// </summary>
	static GUIPause PauseMenu(GUIFadeInOut back, AudioSource music)
	{
		GameObject go = Go("GUIPause");
		AnimationClip backClip = Clip("backPause", 0.5f);
		Anim(go, Clip("showPause", 0.5f), backClip, Clip("resumePause", 0.5f));
		Sound(go, "pause", 0.5f);
		var p = Add<GUIPause>(go);
		p.enabled = false;
		// This is the same FadeOut_Back that GameOverMenu gets, so both menus leave for menu
		// through one fade.
		p.fadeOutBack = back;
		p.music = music;
		p.animButtonBack = backClip;
		p.bgPos = new Rect(400, 240, 800, 480); p.bgAlfa = 0.6f; p.bgImg = Tex("pause_bg");
		p.pausePos = new Rect(400, 150, 300, 100); p.pauseAlfa = 1; p.pauseImg = Tex("pause_title");
		p.backPos = new Rect(300, 320, 150, 60); p.backAlfa = 1; p.backImg = Tex("button_back");
		p.resumePos = new Rect(500, 320, 150, 60); p.resumeAlfa = 1; p.resumeImg = Tex("button_resume");
		return p;
	}

	/// <summary>
	/// The game-over menu is built like the pause menu. It starts disabled, and its back and again
	/// clips are shared between its Animation and its fields. Back leads to menu and again to the
	/// loader scene.
	/// </summary>
	static GUIGameOver GameOverMenu(GUIFadeInOut back, GUIFadeInOut again)
	{
		GameObject go = Go("GUIGameOver");
		AnimationClip backClip = Clip("backGame", 0.5f), againClip = Clip("aganGame", 0.5f);
		Anim(go, Clip("showGame", 0.5f), backClip, againClip);
		Sound(go, "game_over", 1.5f);
		var o = Add<GUIGameOver>(go);
		o.enabled = false;
		o.fadeOutBack = back;
		o.fadeOutAgain = again;
		o.animButtonBack = backClip;
		o.animButtonAgain = againClip;
		o.bgPos = new Rect(400, 240, 800, 480); o.bgAlfa = 0.7f; o.bgImg = Tex("gameover_bg");
		o.bloodPos = new Rect(400, 200, 600, 300); o.bloodAlfa = 1; o.bloodImg = Tex("blood");
		o.gameOverPos = new Rect(400, 70, 400, 100); o.gameOverAlfa = 1; o.gameOverImg = Tex("game_over");
		o.youRunPos = new Rect(300, 190, 200, 60); o.youRunAlfa = 1; o.youRunImg = Tex("you_run");
		o.youKillPos = new Rect(300, 260, 200, 60); o.youKillAlfa = 1; o.youKillImg = Tex("you_kill");
		o.sharePos = new Rect(400, 420, 150, 60); o.shareAlfa = 1; o.shareImg = Tex("button_share");
		o.backPos = new Rect(200, 420, 150, 60); o.backAlfa = 1; o.backImg = Tex("button_back");
		o.aganPos = new Rect(600, 420, 150, 60); o.aganAlfa = 1; o.aganImg = Tex("button_again");
		o.txtYouRunn = new Rect(420, 175, 150, 30);
		o.txtYouKill = new Rect(420, 245, 150, 30);
		return o;
	}

	/// <summary>A ground piece: LockerFirst at its start, LockerSecond 30 m on (endY lower for a step
	/// down); tall trigger lockers where GroundAdd / GroundDelete must meet them.</summary>
	static GameObject Piece(string name, GameObject parent, float x, float z, bool lockerColliders = false, float endY = 0)
	{
		// Pieces are tagged GROUND_BUNGLE and lie at y 0 under parent, or at the scene root when
		// parent is null.
		GameObject p = Go(name, parent, x, 0, z, Tags.GROUND_BUNGLE);
		GameObject a = Go("LockerFirst", p), b = Go("LockerSecond", p, 0, endY, 30);
		if (lockerColliders)
		{
			// Each locker trigger is centred 5 m up and is 10 m tall, so it covers y 0 to 10 above
			// its point. That height lets it meet the GroundAdd and GroundDelete triggers that
			// ride with the camera.
			Box(a, V(0, 5, 0), V(1, 10, 1), true);
			Box(b, V(0, 5, 0), V(1, 10, 1), true);
		}
		return p;
	}

	/// <summary>A ground box from z0 to z1 of the piece, top at y top.</summary>
	static void Ground(GameObject piece, float z0, float z1, float top = 0)
	{
		// The box centre is lowered 0.5 m and the box is 1 m thick, so its top sits exactly at
		// top. Example: Ground(p, 24, 30, -1.5f) gives a 6 m long box centred at z 27 with its top
		// at -1.5. It is 10 m wide around the piece's x.
		GameObject g = Go("ground", piece, 0, top, (z0 + z1) / 2, Tags.COLLI_GROUND);
		Box(g, V(0, -0.5f, 0), V(10, 1, z1 - z0));
		Rend<MeshRenderer>(g, "road");
	}

	static void Area(GameObject piece, float x, float z, GameObject prefab, int count)
	{
		// The two corners mark a 2 x 4 m rectangle around the area point (x -1 to 1, z -2 to 2).
		// The area holds a single cell of count copies of prefab.
		GameObject a = Go("ZombieArea", piece, x, 0, z);
		Go("corner_a", a, -1, 0, -2);
		Go("corner_b", a, 1, 0, 2);
		Add<ZombieArea>(a).zombies = new[] { new ZombieArea.ZombieCell { zombie = prefab, count = count } };
	}

	static void Insert(GameObject piece, float x, float z, StuffThink prefab)
	{
		Add<StuffInsert>(Go("StuffInsert", piece, x, 0, z)).stuffInsert = prefab;
	}

	static void ZombieSound(GameObject go)
	{
		// Zombies and their parts share this setup: an AudioSource and six clips of the default
		// 0.5 s.
		Sound(go, "zombie", 0.5f);
		var s = Add<ZombieSounds>(go);
		s.die1 = Snd("zombie_die1"); s.die2 = Snd("zombie_die2"); s.die3 = Snd("zombie_die3");
		s.touch1 = Snd("zombie_touch1"); s.touch2 = Snd("zombie_touch2"); s.touch3 = Snd("zombie_touch3");
	}

	/// <summary>The enemy prefab: kinematic body standing on y 0, animated child "zombie", sounds, parts.</summary>
	static GameObject Enemy(bool side)
	{
		// Each call makes a new prefab pair, the enemy and its parts, and each builder calls it
		// once per scene. Both kinds get the same fields; side only chooses the class and the
		// name.
		GameObject z = Go(side ? "Zombie_side" : "Zombie");
		Body(z, true);
		Capsule(z, 1.8f, 0.4f);
		ZombieSound(z);
		// stand comes first, so Anim makes it the default clip. The same clip objects go to the
		// behaviour's fields.
		AnimationClip stand = Clip("zombie_stand", 1.2f, true), move = Clip("zombie_move", 0.8f, true), hit = Clip("zombie_hit", 0.6f);
		GameObject body = Go("zombie", z);
		Anim(body, stand, move, hit);
		Rend<SkinnedMeshRenderer>(body, "zombie");
		ZombieParts parts = ZombiePartsPrefab();
		if (side)
		{
			var c = Add<Zombie_side>(z);
			c.animStand = stand; c.animMove = move; c.animHit = hit; c.zombieParts = parts;
		}
		else
		{
			var c = Add<Zombie>(z);
			c.animStand = stand; c.animMove = move; c.animHit = hit; c.zombieParts = parts;
		}
		// Prefab takes the enemy out of play and records it, so IsAsset, and therefore Find, skips
		// it and its children.
		return Prefab(z);
	}

	static ZombieParts ZombiePartsPrefab()
	{
		GameObject p = Go("ZombieParts");
		ZombieSound(p);
		string[] names = { "head", "torso", "arm_l", "arm_r", "legs" };
		for (int i = 0; i < names.Length; i++)
		{
			// The parts spread over three columns and step down 0.35 m each: head (-0.4, 1.7),
			// torso (0, 1.35), arm_l (0.4, 1.0), arm_r (-0.4, 0.65), legs (0, 0.3).
			GameObject part = Go(names[i], p, (i % 3 - 1) * 0.4f, 1.7f - i * 0.35f, 0);
			Body(part, true);
			Box(part, Vector3.zero, V(0.3f, 0.3f, 0.3f));
			Rend<MeshRenderer>(part, "zombie_" + names[i]);
		}
		var zp = Add<ZombieParts>(p);
		// The parts object is taken out of play only after ZombieParts is on it, so the returned
		// component belongs to the prefab.
		Prefab(p);
		return zp;
	}

	/// <summary>A breakable prop prefab; with parts it shatters, else it flies off whole; a crate also has StuffBox.</summary>
	static StuffThink Stuff(string name, bool parts, bool crate = false)
	{
		GameObject s = Go(name);
		// Props are 5 kg kinematic bodies with a 1 m cube resting on their origin. The lowercased
		// name picks the texture and the hit sound, so Barrel uses barrel and barrel_hit.
		Body(s, true, 5);
		Box(s, V(0, 0.5f, 0), V(1, 1, 1));
		Rend<MeshRenderer>(s, name.ToLower());
		Sound(s, name.ToLower() + "_hit", 0.5f);
		var t = Add<StuffThink>(s);
		if (crate)
			Add<StuffBox>(s);
		if (parts)
		{
			GameObject p = Go(name + "_parts");
			Sound(p, "break", 0.6f);
			for (int i = 0; i < 4; i++)
			{
				// i % 2 and integer i / 2 lay the four parts out as a 2 x 2 stack that fills the 1
				// m cube. x is -0.5 or 0.5; y is 0.25 for parts 0 and 1 and 0.75 for parts 2 and
				// 3.
				GameObject part = Go("part" + i, p, i % 2 - 0.5f, 0.25f + i / 2 * 0.5f, 0, Tags.STUFF_PART);
				Body(part, true, 2);
				Box(part, Vector3.zero, V(0.4f, 0.4f, 0.4f));
				Rend<MeshRenderer>(part, name.ToLower());
			}
			// The shattered version starts disabled and is its own prefab, referenced from the
			// prop's StuffThink. Of the props built here, only Barrel has parts.
			t.boxPart = Add<StuffThinkPart>(p);
			t.boxPart.enabled = false;
			Prefab(p);
		}
		Prefab(s);
		return t;
	}

	/// <summary>GroundMover ground: five pieces in two levels (the first three used once, the last two
	/// recycled), backgrounds left and right, enemies, props, a wall to jump and a car to dodge.</summary>
	static void RunnerGround(GameObject cam, bool splatter)
	{
		// splatter triples the enemies, since n becomes 3. lvl-01_1 then gets 6 instead of 2 and
		// lvl-02_0 gets 3 instead of 1. lvl-01_2 gets an area of 3 only in that case.
		GameObject zombie = Enemy(false);
		StuffThink barrel = Stuff("Barrel", true), cone = Stuff("Cone", false), crate = Stuff("Crate", false, true);
		int n = splatter ? 3 : 1;

		// Only the start piece is at x 0. Set at z -5, its ground spans world z -5 to 25 under the
		// guy at the origin. The other pieces wait at x 100, 40 m apart in z.
		GameObject p = Piece("lvl-01_0", null, 0, -5);
		Ground(p, 0, 30);
		Effects(p);
		p = Piece("lvl-01_1", null, 100, 0);
		Ground(p, 0, 30);
		Area(p, 0, 15, zombie, 2 * n);
		Insert(p, 0, 27, barrel);
		GameObject saw = Go("FX_LineMover", p, 3, 1, 5);
		Rend<MeshRenderer>(saw, "saw");
		var line = Add<FX_LineMover>(saw);
		line.lineMove = true;
		line.speed = 2;
		line.dystans = 2;
		p = Piece("lvl-01_2", null, 100, 40);
		Ground(p, 0, 30);
		Insert(p, 0, 8, cone);
		Insert(p, 0, 18, crate);
		if (splatter)
			Area(p, 0, 26, zombie, n);
		p = Piece("lvl-02_0", null, 100, 80);
		Ground(p, 0, 30);
		Area(p, 0, 8, zombie, n);
		// The wall is a 10 m wide, 0.5 m deep box from y 0 to 1 at z 20, tagged COLLI_GROUND like
		// the road.
		GameObject wall = Go("wall", p, 0, 0, 20, Tags.COLLI_GROUND);
		Box(wall, V(0, 0.5f, 0), V(10, 1, 0.5f));
		Rend<MeshRenderer>(wall, "wall");
		p = Piece("lvl-02_1", null, 100, 120);
		Ground(p, 0, 30);
		Insert(p, 0, 8, barrel);
		GameObject car = Go("car", p, 1.8f, 0, 18, Tags.CAR);
		Box(car, V(0, 0.75f, 0), V(2, 1.5f, 4));
		Rend<MeshRenderer>(car, "car");

		// GroundMover rides with the camera, 2 m below and 6 m behind it, and is given the first
		// background of each side.
		var mover = Add<GroundMover>(Go("GroundMover", cam, 0, -2, -6));
		mover.fristBgLeft = Background(Tags.BACKGROUND_LEFT, -9);
		mover.firstBgRight = Background(Tags.BACKGROUND_RIGHT, 9);
	}

	/// <summary>Three backgrounds of a side, 30 m long with a "locker" at their end; returns the first.</summary>
	static GameObject Background(string tag, float x)
	{
		GameObject first = null;
		for (int i = 0; i < 3; i++)
		{
			// The first background starts at z -5, like the start piece, and the others are placed
			// far ahead at 340 and 380. first ?? b keeps the one from i 0.
			GameObject b = Go(tag + "_" + i, null, x, 0, i == 0 ? -5 : 300 + 40 * i, tag);
			Go("locker", b, 0, 0, 30);
			Rend<MeshRenderer>(Go("houses", b, 0, 4, 15), "houses_" + i);
			first = first ?? b;
		}
		return first;
	}

	/// <summary>The moving decor of the runner's start piece.</summary>
	static void Effects(GameObject p)
	{
		// The ball hangs 2 m below the pendulum's pivot, which is 5 m up. fxMove gets a start
		// point at its origin and a stop point 2 m above it. fxRotate gets two rotation vectors
		// and a 0.5 s time.
		GameObject pendulum = Go("Pendulum", p, -4, 5, 15);
		Rend<MeshRenderer>(Go("ball", pendulum, 0, -2, 0), "ball");
		Add<Pendulum>(pendulum).angle = 30;
		GameObject move = Go("fxMove", p, 4, 0, 10);
		Go("start", move);
		Go("stop", move, 0, 2, 0);
		Rend<MeshRenderer>(Go("platform", move), "platform");
		Add<fxMove>(move).timeToMove = 0.5f;
		GameObject lamp = Go("fxRotate", p, -4, 3, 22);
		Rend<MeshRenderer>(lamp, "lamp");
		var rotate = Add<fxRotate>(lamp);
		rotate.startRotation = V(1, 1, 0);
		rotate.stopRotation = V(-1, 1, 0);
		rotate.timeToMove = 0.5f;
	}

	/// <summary>Roofs: a start roof, then two levels of two roofs each handed out by the package in
	/// a fixed order (one roof steps down 1.5 m, one ends at a gap over water), recycled behind the guy.</summary>
	static void RoofGround(GameObject cam)
	{
		// Roofs hold Zombie_side enemies. The level roofs are grouped under level_01 and level_02,
		// at x 200 and 300, in the order given to the package. Only the start roof has no level,
		// so its dontDestroy is false.
		GameObject zombie = Enemy(true);
		StuffThink barrel = Stuff("Barrel", true), cone = Stuff("Cone", false), crate = Stuff("Crate", false, true);
		GameObject level1 = Go("level_01", null, 200, 0, 0), level2 = Go("level_02", null, 300, 0, 0);

		GroundBungle first = Roof("lvl-00_0", null, -5);
		Ground(first.gameObject, 0, 30);
		GameObject sign = Go("sign", first.gameObject, 4, 4, 12);
		Rend<MeshRenderer>(Go("board", sign, 0, -1, 0), "sign");
		var swing = Add<PendulumTransformRot>(sign);
		swing.angle = 20;
		swing.speedToPendulum = 2;

		GameObject p = Roof("lvl-01_0", level1, 0).gameObject;
		Ground(p, 0, 30);
		Area(p, 0, 15, zombie, 2);
		// The ground steps down: from z 0 to 24 it is at y 0 and from 24 to 30 at -1.5.
		// LockerSecond is also at -1.5, so the next roof joins lower.
		p = Roof("lvl-01_1", level1, 40, -1.5f).gameObject;
		Ground(p, 0, 24);
		Ground(p, 24, 30, -1.5f);
		Insert(p, 0, 10, barrel);
		Insert(p, 0, 18, crate);
		GameObject colliders = Go("colliders", p, 0, 0, 25.2f);
		// The FALL_GUY trigger spans y 0 to 2 and z 24.7 to 25.7, just past the edge of the upper
		// ground at 24.
		Box(Go("fall", colliders, 0, 0, 0, Tags.FALL_GUY), V(0, 1, 0), V(10, 2, 1), true);
		Add<Fx_ColliView2>(colliders).mat = Mat("colli_view");

		// This roof's ground ends at z 24 over water. There is a fall trigger at 25.2, a water
		// trigger from z 24 to 30 and y -0.9 to -0.1, and a solid bottom from y -2 to -1 beneath
		// it.
		p = Roof("lvl-02_0", level2, 0).gameObject;
		Ground(p, 0, 24);
		Box(Go("fall", p, 0, 0, 25.2f, Tags.FALL_GUY), V(0, 1, 0), V(10, 2, 1), true);
		GameObject water = Go("Water", p, 0, -0.5f, 27, Tags.WATER);
		Box(water, Vector3.zero, V(10, 0.8f, 6), true);
		Sound(water, "splash", 1.5f);
		GameObject fountain = Go("Fountain");
		Rend<MeshRenderer>(fountain, "fountain");
		Anim(fountain, Clip("fountain", 3));
		// The fountain is made at the root and taken out of play as a prefab, which Water holds.
		Add<Water>(water).fountain = Prefab(fountain);
		Box(Go("water_bottom", p, 0, -1.5f, 27, Tags.WATER), Vector3.zero, V(10, 1, 6));
		WaterSurface(p);
		Add<Fx_ColliView>(p);
		p = Roof("lvl-02_1", level2, 40).gameObject;
		Ground(p, 0, 30);
		Area(p, 0, 12, zombie, 1);
		Insert(p, 0, 22, cone);

		var package = Add<GroundBunglePackage>(Go("GroundBunglePackage"));
		package.levels = new[] { level1, level2 };
		// GroundAdd rides 45 m ahead of the camera and GroundDelete 8 m behind it, both 4 m above
		// it. With the camera at y 2.2, their 2 m boxes span y 5.2 to 7.2, inside the lockers' 0
		// to 10 (-1.5 to 8.5 after the step down). Kinematic bodies let them move with the camera.
		GameObject add = Go("GroundAdd", cam, 0, 4, 45);
		Box(add, Vector3.zero, V(1, 2, 1), true);
		Body(add, true);
		var ga = Add<GroundAdd>(add);
		ga.packageBungles = package;
		ga.firstBungle = first;
		GameObject del = Go("GroundDelete", cam, 0, 4, -8);
		Box(del, Vector3.zero, V(1, 2, 1), true);
		Body(del, true);
		Add<GroundDelete>(del).packageBungles = package;
		var addBg = Add<GroundAddBg>(Go("GroundAddBg", cam, 0, 0, 60));
		addBg.startBg = Bg("bg_start", -20);
		addBg.bgs = new[] { Bg("bg_a"), Bg("bg_b"), Bg("bg_c"), Bg("bg_d") };
	}

	static GroundBungle Roof(string name, GameObject level, float z, float endY = 0)
	{
		var b = Add<GroundBungle>(Piece(name, level, 0, z, true, endY));
		b.dontDestroy = level != null;
		return b;
	}

	/// <summary>A roof-side background, 20 m long; prefabs (no z) are what GroundAddBg copies.</summary>
	static GroundBg Bg(string name, float z = float.NaN)
	{
		// NaN means no z was given: such a background is placed at 0 and becomes a prefab. Every
		// background built here is tagged BACKGROUND_LEFT.
		GameObject b = Go(name, null, 0, 0, float.IsNaN(z) ? 0 : z, Tags.BACKGROUND_LEFT);
		Rend<MeshRenderer>(Go("buildings", b, -12, 5, 10), name);
		// The locker trigger marks the background's end, 20 m along, and spans y 5 to 7.
		Box(Go("locker", b, 0, 0, 20), V(0, 6, 0), V(1, 2, 1), true);
		var g = Add<GroundBg>(b);
		if (float.IsNaN(z))
			Prefab(b);
		return g;
	}

	/// <summary>The water mesh: a 5 x 5 vertex grid that FX_Wave waves and AnimatedUVs scrolls.</summary>
	static void WaterSurface(GameObject piece)
	{
		GameObject w = Go("FX_Wave", piece, -4.5f, -0.3f, 24);
		var v = new Vector3[25];
		var uv = new Vector2[25];
		var tris = new int[96];
		for (int i = 0; i < 25; i++)
		{
			// Vertex i lies in column i % 5 and row i / 5. Columns are 2.25 m apart in x (9 m,
			// -4.5 to 4.5 in the piece) and rows 1.5 m apart in z (24 to 30), and uv runs from 0
			// to 1. Example: i 7 is (4.5, 0, 1.5) with uv (0.5, 0.25).
			v[i] = V(i % 5 * 2.25f, 0, i / 5 * 1.5f);
			uv[i] = new Vector2(i % 5 / 4f, i / 5 / 4f);
		}
		for (int c = 0, t = 0; c < 16; c++, t += 6)
		{
			// Each of the 16 cells gives two triangles from its corner i. Cell 5 (row 1, column 1)
			// has i 6 and triangles 6, 11, 7 and 7, 11, 12.
			int i = c / 4 * 5 + c % 4;
			tris[t] = i; tris[t + 1] = i + 5; tris[t + 2] = i + 1;
			tris[t + 3] = i + 1; tris[t + 4] = i + 5; tris[t + 5] = i + 6;
		}
		var mesh = new Mesh();
		mesh.vertices = v;
		mesh.uv = uv;
		mesh.triangles = tris;
		Add<MeshFilter>(w).mesh = mesh;
		Rend<MeshRenderer>(w, "water");
		var wave = Add<FX_Wave>(w);
		wave.border = new Vector2(5, 5);
		wave.scale = 0.3f;
		Add<AnimatedUVs>(w).uvAnimationRate = new Vector2(0.1f, 0.05f);
	}
}
