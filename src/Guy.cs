/*
 * Drives the player runner. FixedUpdate pushes the rigidbody forward at a fixed Z speed, eases
 * sideways speed toward the held direction, clamps X to the track band and tilts the body.
 * LateUpdate reads keyboard or GuyGUI input to fire punches and start slides, and times the
 * shortened capsule back to full size. Collision callbacks start and land jumps, apply damage with
 * a timed invulnerability window, and a head-on ground contact calls StopGame, which freezes the
 * body, switches on the ragdoll collected in Start and enables GuyDie. PauseGame and NoPauseGame
 * work as a pair around the stored animation speeds.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Guy/Move")]
public class Guy : MonoBehaviour 
{
	/// <summary>
	/// FixedUpdate eases sideways speed toward plus or minus this value, and maps the range
	/// -4.2..4.2 onto the tilt between TURN_LEFT and TURN_RIGHT.
	/// </summary>
	public static readonly float	MAX_SPEED_OX		= 4.2f;
	//максимальная скорость перемещения по Z, не зависит от других факторов
	public float					MAX_SPEED_OZ 		= 9f;
	/// <summary>
	/// Easing factor per second: with a 0.02 s physics step, p = 6.5 * 0.02 = 0.13, so each step
	/// closes 13% of the gap to the target speed.
	/// </summary>
	public static readonly float	SPEED_MOVE_CHANGE	= 6.5f;	
	/// <summary>
	/// Upward velocity written into Y when a jump starts from ground contact.
	/// </summary>
	public float					SPEED_JUMP_CHANGE	= 5.5f;	
	/// <summary>
	/// Half-width of the track: X is clamped to -maxOxMove..maxOxMove on every physics step, and
	/// the gizmo draws both limits.
	/// </summary>
	public float					maxOxMove			= 3.5f;

	/// <summary>
	/// Tilt used at full left speed; rotation is lerped between this and TURN_RIGHT, so zero speed
	/// gives the midway, upright rotation.
	/// </summary>
	public static readonly Quaternion	TURN_LEFT		= Quaternion.AngleAxis(-5, Vector3.back);
	public static readonly Quaternion	TURN_RIGHT		= Quaternion.AngleAxis(5, Vector3.back);

	/// <summary>
	/// Current sideways velocity; set straight to zero when no direction is held, so there is no
	/// easing back to rest.
	/// </summary>
	private float		speed			= 0;
	private Rigidbody	controller		= null;		//Контроллер персонажа
	private Transform	tform			= null;
	/// <summary>
	/// Selects which input each update accepts; die makes every collision and trigger handler
	/// return at once.
	/// </summary>
	private States		state			= States.run;
	//конечности с которых можно стрелять
	private AttackHand attack = AttackHand.left;

	private Animation 		anim;
	private AnimationState 	animRun;
	private AnimationState	animJumpUp;
	private AnimationState 	animJumpDown;
	private AnimationState 	animSquat;	//пригнуться
	private AnimationState 	animPunchL;
	private AnimationState 	animPunchR;
	private AnimationState 	animKick;
	private AnimationState 	animSlide;
	private AnimationState 	animHit;

	/// <summary>
	/// Countdown shared by slide and jump: set to the slide clip length or to 95% of the jump up
	/// plus down play time, and at zero the capsule gets its stored height and center back.
	/// </summary>
	private float		slideJumpTime 	= 0;		//время паузы при смене слайд/джамп
	private CapsuleCollider	capsule			= null;
	/// <summary>
	/// Counts down in LateUpdate; while above zero, TakingEnergy takes no energy and box hits skip
	/// the hit animation.
	/// </summary>
	private float		inviolability	= 0;		//неуязвимость
	public bool	isInviolability {
		get { return 	inviolability > 0; }
	}

	/// <summary>
	/// Energy amounts passed to TakeEnergy for zombie and box hits, against the 1 sent for other
	/// collisions.
	/// </summary>
	public float	killZombie	= 0.15f;
	public float	killBox		= 0.1f;
	//неуязвимость после получения урона
	public static readonly float	INVIOLABILITY = 2;

	public bool		IsDie { get {return state == Guy.States.die;}}
	public bool		IsSlide { get { return state == Guy.States.slide; } }
	public States	State {get { return state;}}
	public AttackHand Attack {get {return attack;}}
	public bool		IsJump { get { return state == Guy.States.jump; } } 

	/// <summary>
	/// Counted down in FixedUpdate before any movement is applied; play time still accumulates
	/// during it.
	/// </summary>
	public float stopTime = 2f;		//стоять столько секунд в начале. 

	public List<RagdollPart>	GetRagdollParts (){return ragdollParts;}

	/// <summary>
	/// Cubes are centered 1.5 up at plus and minus maxOxMove, thin in X and 3 tall, so they outline
	/// the side limits in the editor.
	/// </summary>
	public void OnDrawGizmosSelected () {	//обозначить где можно подбежать
		Color color = Color.red;
		color.a = 0.4f;
		Gizmos.color = color;
		Vector3 cubeD = new Vector3 (0.05f, 3, 1);
		Gizmos.DrawCube ( Vector3.left * maxOxMove + Vector3.up * 1.5f , cubeD);
		Gizmos.DrawCube ( Vector3.right * maxOxMove + Vector3.up * 1.5f , cubeD);
	}


	public void Awake () {
		// Set in Awake, so the tag is in place before any Start runs.
		tag = Tags.GUY;
	}

	public void Start ()
	{
		controller	= GetComponent<Rigidbody>();
		tform 		= transform;
		attack 		= AttackHand.left; 
		gui			= GetComponent<GuyGUI> ();

		// Walks the whole "guy anim" hierarchy once, collecting rigidbody parts and also filling
		// hitHandR and hitFit. The parts then stay kinematic triggers until StopGame turns them
		// on.
		RagdollPart.FindRagdollParts (ragdollParts, transform.FindChild ("guy anim"), this);		//найти раг кукл
		RagdollPart.RagdollOff(ragdollParts);

		// The stored height and center are what slides, jumps and landings restore.
		capsule			= (CapsuleCollider)transform.collider;
		firstCapsuleHeight 		= capsule.height;
		firstCapsuleP			= capsule.center;

		anim = transform.FindChild("guy anim").animation;
		animRun 	= anim["guy_run"];
		animJumpUp  = anim["guy_jump_up"];
		animJumpDown= anim["guy_jump_down"];
		animSquat	= anim["guy_squat"];
		animPunchL	= anim["guy_punch_l"];
		animPunchR	= anim["guy_punch_r"];
		animKick	= anim["guy_jump_kick"];
		animSlide	= anim["guy_slide"];
		animHit		= anim["guy_hit"];

		// Run and squat share layer 0. Punches and hit sit on layers 2 to 4 with the Spine subtree
		// as mixing transform, so they blend over the upper body while the legs keep running.
		animRun.speed 		= 7.5f;
		animRun.layer		= 0;
		animRun.weight		= 0.5f;
		animJumpUp.speed 	= 1.5f;
		animJumpDown.speed 	= 2;
		animKick.speed 		= 1.9f;
		animSquat.layer		= 0;
		animSquat.speed		= 2.5f;
		animSquat.weight	= 1;
		animPunchL.AddMixingTransform (transform.Find ("guy anim/Bip01/Bip01 bioderko/Bip01 Spine"), true);
		animPunchL.blendMode = AnimationBlendMode.Blend;
		animPunchL.speed 	= 1.4f;
		animPunchL.layer	= 2;
		animPunchL.weight	= 1;
		animPunchR.AddMixingTransform (transform.Find ("guy anim/Bip01/Bip01 bioderko/Bip01 Spine"), true);
		animPunchR.blendMode = AnimationBlendMode.Blend;
		animPunchR.speed 	= 1.8f;
		animPunchR.layer	= 3;
		animPunchR.weight	= 1;	
		animHit.AddMixingTransform (transform.Find ("guy anim/Bip01/Bip01 bioderko/Bip01 Spine"), true);
		animHit.blendMode 	= AnimationBlendMode.Blend;
		animHit.speed		= 1.2f;
		animHit.layer		= 4;
		animHit.weight		= 1;	


		// Resets pause and play time for a fresh run; the current counter for the mode is reset by
		// the loaded scene name.
		pauseGame			= false;
		meshInviolability	= transform.FindChild ("guy anim/guy_low").gameObject;
		gameTimePlay		= 0;

		string splatter = "game_splatter";	//не может быть кейс
		string runner 	= "game_runner";
		string levelName = Application.loadedLevelName;
		if (levelName == splatter) {
			PlayerPrefs.SetInt (DatasProfile.SPLATTE_COUNT_CURENT, 0);
		}
		else if (levelName == runner) {
			PlayerPrefs.SetInt (DatasProfile.RUNNING_DISTANCE_CURENT, 0);
		}
	}

	public void LateUpdate ()
	{	//анимация запихнутаяя сюдой 
		if (pauseGame) {
			return;
		}
		if (inviolability > 0) {inviolability -= Time.deltaTime;} //неуязвимость после удара

		// Only the right punch is triggered here, and a right punch that is already playing is not
		// restarted. The hit flinch is stopped and run resumed first, so punching cuts a hit
		// reaction short.
		if ((state == States.run || state == States.hit) && (Input.GetKeyDown (KeyCode.Space) || gui.IsHit)) {
			if (anim.IsPlaying ("guy_hit")) {
				anim.Stop ("guy_hit");
			}
			if (!anim.IsPlaying ("guy_run")) {
				anim.Play ("guy_run");
			}
			if (!anim.IsPlaying ("guy_punch_r")) {
				anim.Play ("guy_punch_r");
				attack = AttackHand.right;
				SendMessage ("PlayBat");
				hitHandR.SendMessage ("PlayColli");
			}
		}
		else if (state == States.jump) {
			// While jumping, the timer restores the collider, but the state stays jump until
			// ground contact in OnCollisionStay.
			slideJumpTime -= Time.deltaTime;
			if (slideJumpTime <= 0f) {
				capsule.height	= firstCapsuleHeight;
				capsule.center	= firstCapsuleP;
			}
			if (Input.GetKeyDown (KeyCode.Space) || gui.IsHit) {
				if (!anim.IsPlaying ("guy_jump_kick") || !anim.IsPlaying ("guy_jump_down")) {
					anim.CrossFade ("guy_jump_kick", 0.05f);
					anim.PlayQueued ("guy_jump_down");
				}
			}			
		}
		else if ((state == States.run || state == States.hit) && (Input.GetKeyDown (KeyCode.DownArrow) || gui.IsSlide)) {
			// The slide lowers the capsule to height 0.5 centered at 0.25, so it spans 0 to 0.5.
			// The timer is the raw clip length, not divided by the clip speed.
			state = States.slide;
			slideJumpTime	= animSlide.length;
			anim.CrossFade ("guy_slide", 0.05f);
			capsule.height	= 0.5f;
			capsule.center	= new Vector3 (capsule.center.x, 0.25f, capsule.center.z);
			SendMessage ("PlaySlide");
		}
		else if (state == States.slide) {
			// A slide ends only by timer: the collider is restored and the state returns to run.
			slideJumpTime -= Time.deltaTime;
			if (slideJumpTime <= 0f) {
				capsule.height	= firstCapsuleHeight;
				capsule.center	= firstCapsuleP;
				anim.CrossFade ("guy_run");
				state = States.run;
			}
		}

		// The hit state lasts exactly as long as invulnerability, then returns to run.
		if (state == States.hit && inviolability <= 0) {
			state = States.run;
		}
	}

	public void FixedUpdate ()
	{	//движение монолита
		if (pauseGame) {
			return;
		}
		gameTimePlay += Time.deltaTime;

		// Returning here leaves the velocity untouched during the start delay.
		if (stopTime > 0) {stopTime -= Time.deltaTime; return;}

		// During a slide, steering input is ignored: only forward speed is forced and X clamped,
		// and speed keeps its last value.
		if (state == States.slide) {
			Vector3 slideVelocity = controller.velocity;
			slideVelocity.z = MAX_SPEED_OZ;
			controller.velocity = slideVelocity;

			Vector3 slidePos = tform.position;	//за пределы трассы нельзя 0_о
			if (slidePos.x < -maxOxMove) {
				slidePos.x = -maxOxMove;
			}
			else
			if (slidePos.x > maxOxMove){
				slidePos.x = maxOxMove;
			}
			tform.position = slidePos;
			return;
		}

		// Example: holding left from rest with p = 0.13 gives speed = lerp(0, -4.2, 0.13) = -0.546
		// after one step.
		float p = Time.deltaTime * SPEED_MOVE_CHANGE;
		if (Input.GetKey (KeyCode.LeftArrow) || gui.IsMoveL) {
			speed = Mathf.Lerp (speed, -MAX_SPEED_OX, p);

		}
		else if (Input.GetKey (KeyCode.RightArrow) || gui.IsMoveR) {
			speed = Mathf.Lerp (speed, MAX_SPEED_OX, p);
		}
		else {
			speed = 0;
		}
		Vector3 v = controller.velocity;
		v.x = speed;
		// In fell, Z velocity is left to physics; every other state is pushed forward at
		// MAX_SPEED_OZ each step.
		if (state != States.fell) v.z = MAX_SPEED_OZ;
		controller.velocity = v;


		Vector3 pos = tform.position;
		if (pos.x < -maxOxMove) {
			pos.x = -maxOxMove;
		}
		else
		if (pos.x > maxOxMove){
			pos.x = maxOxMove;
		}
		tform.position = pos;

		// t = (speed + 4.2) / 8.4: -4.2 gives 0 (TURN_LEFT), 0 gives 0.5, and 4.2 gives 1
		// (TURN_RIGHT). Any other rotation is overwritten.
		tform.rotation = Quaternion.Lerp (TURN_LEFT, TURN_RIGHT, (speed + MAX_SPEED_OX)/(2*MAX_SPEED_OX));
	}
	
	/// <summary>
	/// Ground contact both detects crashes and gates jumping. A contact normal within 30 degrees of
	/// Vector3.back is a surface facing the runner head-on, which ends the game; otherwise contact
	/// lets a run start a jump, or ends a jump.
	/// </summary>
	public void OnCollisionStay (Collision c) {

		if (state == States.die) {
			return;
		}

		if (c.gameObject.tag == Tags.COLLI_GROUND) {
			foreach (ContactPoint n in c.contacts) {
				float angle = Vector3.Angle(Vector3.back, n.normal);
				if (angle < 30) {
					state = Guy.States.die;
					SendMessage ("TakeEnergy", 1f);
					StopGame (Vector3.forward);
					SendMessage ("PlayDieWall");
					return;
				}
			}

			// A jump is refused while a punch plays. The capsule becomes height 1 centered at 1.3
			// (spanning 0.8 to 1.8). With 1 s clips, for example, the timer is (1/1.5 + 1/2) *
			// 0.95, about 1.11 s.
			if (state == States.run || state == States.hit) {
				if (Input.GetKey (KeyCode.UpArrow) || gui.IsJump) {
					if (!anim.IsPlaying ("guy_punch_l") && !anim.IsPlaying ("guy_punch_r")) {
						state = States.jump;
						Vector3 jumpVelocity = controller.velocity;
						jumpVelocity.y = SPEED_JUMP_CHANGE;
						anim.CrossFade ("guy_jump_up", 0.05f);
						anim.PlayQueued ("guy_jump_down");
						capsule.height	= 1f;
						capsule.center	= new Vector3 (capsule.center.x, 1.3f, 0);
						slideJumpTime	= (animJumpUp.length / animJumpUp.speed + animJumpDown.length / animJumpDown.speed) * 0.95f;

						controller.velocity = jumpVelocity;
						SendMessage ("PlayJump");
					}
				}
			}
			else
			if (state == States.jump) {
				// Any ground contact while jumping counts as landing: squat plays, then run is
				// queued after it with StopAll, and speed 7.5 is set on the returned queued state.
				anim.Play ("guy_squat");
				anim.PlayQueued ("guy_run", QueueMode.CompleteOthers, PlayMode.StopAll).speed = 7.5f;
				capsule.height	= firstCapsuleHeight;
				capsule.center	= firstCapsuleP;
				
				SendMessage ("PlayFall");
				state = States.run;
			}
		}
	}

	/// <summary>
	/// Order matters: stuff parts and ground are ignored, thrown boxes do nothing, boxes and
	/// zombies deal their small damage through TakingEnergy, and anything left sends TakeEnergy
	/// with 1 plus a car or wall sound unless it is water.
	/// </summary>
	public void OnCollisionEnter (Collision c) {
		
		if (state == States.die) {
			return;
		}



		if (c.gameObject.tag == Tags.STUFF_PART) {	
			return;
		}

		if (c.gameObject.tag == Tags.COLLI_GROUND) {
			return;
		}

		if (c.gameObject.tag == Tags.STUFF_BOX) {	//столкновение с боксом

			if (c.gameObject.GetComponent<StuffThink>().isThrow) {	//если бросили - то не устал.
				return;
			}
			if (inviolability <= 0) {
				anim.Play ("guy_hit");
			}
			TakingEnergy (c, killBox);
			meshInviolability.SendMessage ("StartBlink");
			SendMessage ("PlayGetHit");
			return;
		}

		if (c.gameObject.tag == Tags.ZOMBIE) { 	//если не атакует - получает урон от лета
			// The hit state is entered only from run, with no invulnerability and no punch
			// playing; a punching guy still goes through TakingEnergy.
			if (inviolability <= 0 && state == States.run) {	// если в атаке = вдруг не встал как полагается
				if (!anim.IsPlaying ("guy_punch_l") && !anim.IsPlaying ("guy_punch_r")) {
					anim.Play ("guy_hit");
					state = States.hit;
				}
			}
			TakingEnergy (c, killZombie);
			meshInviolability.SendMessage ("StartBlink");
			SendMessage ("PlayGetHit");
			// Checked after the messages, because state was not die on entry.
			if (state == Guy.States.die) {
				c.gameObject.SendMessage ("PlayHit");
			}
			return;
		}
		
		gameObject.SendMessage ("TakeEnergy", 1f);

		if (c.gameObject.tag == Tags.CAR) {
			SendMessage ("PlayDieCar");
		}
		else
		if (c.gameObject.tag != Tags.WATER) {
			SendMessage ("PlayDieWall");
		}
	}

	public void OnTriggerEnter (Collider c) {
		
		if (state == States.die) {
			return;
		}
		
		// Entering a FALL_GUY trigger while running switches to jump with the fall clip, so the
		// next ground contact lands through OnCollisionStay.
		if (c.tag == Tags.FALL_GUY && state == States.run) {
			state = States.jump;
			anim.CrossFade("guy_jump_down", 0.05f);
		}
	}

	/// <summary>
	/// The enabled guard makes repeat calls do nothing. Play time is added to the mode total in
	/// whole seconds (12.9 s adds 12). The main body is then frozen and taken out of collisions,
	/// the hit colliders are turned off, the ragdoll is enabled, the hat is unparented and GuyDie
	/// is switched on.
	/// </summary>
	public void StopGame (Vector3 hit) //остановка игры при смерти
	{
		if (enabled == false) {return;}
		meshInviolability.SendMessage ("StopBlink");
		string runner = "game_runner";
		string splatter = "game_splatter";
		string levelName = Application.loadedLevelName;
		if (levelName == runner) {
			int gtp = PlayerPrefs.GetInt (DatasProfile.STAT_TIME_PLAY_RUNNER);
			PlayerPrefs.SetInt(DatasProfile.STAT_TIME_PLAY_RUNNER, gtp + (int)gameTimePlay);
		}
		else
		if (levelName == splatter) {
			int time = PlayerPrefs.GetInt (DatasProfile.STAT_TIME_PLAY_SPLATER);
			PlayerPrefs.SetInt(DatasProfile.STAT_TIME_PLAY_SPLATER, time + (int)gameTimePlay);
		}

		enabled						= false;
		controller.velocity 		= Vector3.zero;
		rigidbody.isKinematic 		= true;
		rigidbody.detectCollisions	= false;	//отключить коллиззию?
		anim.Stop ();
		hitFit.enabled				= false;
		hitHandR.enabled			= false;
		state = States.die;
		
		RagdollPart.RagdollOn (ragdollParts, hit);
		RagdollPart hat	=  ragdollParts.Find (delegate (RagdollPart obj) {
			string s = obj.form.name;
			if (s == "guy_hat" || s == "guy_baseball") {
				return true;
			}
			return false;
		});
		hat.form.parent = null;

		GetComponent<GuyDie>().enabled = true;
	}


	/// <summary>
	/// Only states that are playing are stored with their speed before the speed is zeroed;
	/// NoPauseGame restores them.
	/// </summary>
	public void PauseGame () {
		pauseGame = true;
		rigidbody.Sleep();
		foreach (AnimationState animState in anim) {
			if (anim.IsPlaying (animState.name)) {
				animsPaused.AddFirst (new AnimPause (animState, animState.speed));
				animState.speed = 0;
			}
		}
	}
	/// <summary>
	/// Restores each stored speed and empties the list.
	/// </summary>
	public void NoPauseGame () {
		pauseGame = false;
		rigidbody.WakeUp();
		while (animsPaused.Count > 0) {
			AnimPause paused = animsPaused.First.Value;
			animsPaused.RemoveFirst ();
			paused.clip.speed = paused.speed;
		}
	}

	/// <summary>
	/// Pairs a paused animation state with the speed to restore.
	/// </summary>
	public class AnimPause {
		public AnimationState clip;
		public float speed;
		public AnimPause (AnimationState c, float s) {
			clip = c; speed = s;
		}
	}
	
	//Time Play
	private float	gameTimePlay;
	
	//Hit
	private void TakingEnergy (Collision c, float v) {

		c.gameObject.SendMessage ("GuyHit", Vector3.zero, SendMessageOptions.DontRequireReceiver);
		if (inviolability <= 0) {							//не в неуязвимости
			inviolability = INVIOLABILITY;
			gameObject.SendMessage ("TakeEnergy", v);
		}
	}

	//State
	#region 
	public enum AttackHand {
		left, right
	}
	public enum States {	//состояния, в которых может быть монолит
		run, jump, slide, hit, die,		fell			//упал, ранили		 fell - stop game
	}

	/// <summary>
	/// The defaults are replaced in Start by the capsule's actual values.
	/// </summary>
	private float		firstCapsuleHeight = 1.8f;
	private Vector3		firstCapsuleP = Vector3.zero;
	#endregion

	//mesh Inviolability
	private GameObject meshInviolability;

	//Raged Doll - клас и список
	public class RagdollPart {
		public Rigidbody body;
		public Collider	colli;
		public Transform form;	//куда парентить
		public RagdollPart (Rigidbody r, Collider c, Transform f) {
			this.body = r;
			this.colli = c;
			this.form = f;
		}
		/// <summary>
		/// True makes the part dynamic with a solid, enabled collider; false makes it kinematic,
		/// with its collider a disabled trigger.
		/// </summary>
		public bool enable {
			set { 	body.isKinematic = !value;
				colli.enabled = value;
				colli.isTrigger = !value; }
		}
		/// <summary>
		/// Depth-first over all descendants. A transform with a Rigidbody becomes a part, and its
		/// collider may be null. Otherwise the names hit_r_fist and hit_r_foot fill the guy's hit
		/// colliders. The search also recurses below parts.
		/// </summary>
		public static void FindRagdollParts (List<RagdollPart> list, Transform root, Guy g) {
			Rigidbody r = null;
			Collider c = null;
			string tag;
			foreach (Transform f in root) {
				r = f.GetComponent<Rigidbody> ();
				tag = f.tag;

				if (r != null) {
					c 	= f.GetComponent<Collider>();
					list.Add (new RagdollPart(r, c, f));
				}
				else {
					string name = f.name;
					//не есть пустые родители
					if (name == "hit_r_fist") {
						g.hitHandR 		= f.GetComponent<Collider>();
					}
					else
					if (name == "hit_r_foot") {
						g.hitFit 		= f.GetComponent<Collider>();
					}
				}
								
				if (f.GetChildCount() > 0) {
					FindRagdollParts (list, f, g);
				}
			}
		}
		public static void	RagdollOff (List<RagdollPart> list) {
			foreach (RagdollPart r in list) {
				r.enable = false;
			}
		}
		public static void 	RagdollOn (List<RagdollPart> list, Vector3 hit) {
			foreach (RagdollPart r in list) {
				r.enable = true;
			}
		}
	}
	/// <summary>
	/// Filled once in Start and shared with GuyDie through GetRagdollParts.
	/// </summary>
	private List <RagdollPart>	ragdollParts	= new List<RagdollPart>();

	//hit registration
	private Collider	hitHandR		= null;
	/// <summary>
	/// Found by name during the ragdoll scan and disabled in StopGame.
	/// </summary>
	private Collider	hitFit			= null;

	//GUI
	private GuyGUI		gui				= null;

	//pause
	private bool pauseGame;
	/// <summary>
	/// Holds the paused states; NoPauseGame drains it from the front.
	/// </summary>
	private LinkedList<AnimPause> animsPaused = new LinkedList<AnimPause>();
}
