using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives one enemy that idles until the object tagged as the player comes within eyeDistance, then
/// runs at it and shoves against it on contact. Update finds and caches the player's transform,
/// GuyAttack and Guy on the first frame the player exists. It then switches between the move and
/// stand clips, making the body kinematic while standing. OnTriggerStay compares the tag of the
/// touching hit collider with the player's current attack, and on a match it spawns ZombieParts and
/// destroys the enemy. PauseGame and NoPauseGame freeze and restore the rigidbody and the playing
/// clip speeds through animsPaused.
/// </summary>
public class Zombie_side : MonoBehaviour {
    private GameObject guy;
    private Transform guyForm;
    private Transform form;
    private Rigidbody body;
    private Animation anims;
    private GuyAttack guyAttack;
    private Guy guyG;
    private bool destroyMe = false;
    private bool pauseGame = false;
    private bool isWakeUp = false;

    public AnimationClip animStand;
    public AnimationClip animMove;
    public AnimationClip animHit;
    public ZombieParts zombieParts;
    /// <summary>
    /// Holds each clip that was playing at pause time with its speed; NoPauseGame empties it.
    /// </summary>
    private LinkedList<Guy.AnimPause> animsPaused = new LinkedList<Guy.AnimPause>();

    public float speedMove = 4f;
    public float eyeDistance = 14f;

    public float animMoveSpeed = 2.5f;
    public float animStandSpeed = 2.5f;

    /// <summary>
    /// Draws the sight radius used by Update's chase test.
    /// </summary>
    public void OnDrawGizmosSelected() {
        Transform form = this.transform;
        Vector3 pos = form.position;

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(pos, eyeDistance);
    }
    public void SetGuy(GameObject g) {
        // Clears destroyMe so that OnTriggerStay can break this enemy again.
        enabled = true;
        destroyMe = false;
    }
    public void Awake() {
        tag = Tags.ZOMBIE;
        enabled = true;
    }
    /// <summary>
    /// Use this for initialization
    /// </summary>
    public void Start() {
        form = this.transform;

        body = rigidbody;
        anims = transform.FindChild("zombie").animation;
        anims.Play(animStand.name);
        // Each enemy gets its own clip tempo within ±30%: with 2.5 the speed falls between 1.75
        // and 3.25.
        anims[animMove.name].speed = Random.Range(animMoveSpeed * 0.7f, animMoveSpeed * 1.3f);
        anims[animStand.name].speed = Random.Range(animStandSpeed * 0.7f, animStandSpeed * 1.3f);

        pauseGame = false;
        isWakeUp = false;
        rigidbody.useGravity = true;
    }
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    public void Update() {
        // The player may not exist yet, so the search repeats each frame until it does; nothing
        // below runs before that.
        if (guy == null) {
            guy = GameObject.FindWithTag(Tags.GUY);
            if (guy == null) {
                return;
            }
            guyForm = guy.transform;
            guyAttack = guy.GetComponent<GuyAttack>();
            guyG = guy.GetComponent<Guy>();
        }
        if (pauseGame) {
            return;
        }
        Vector3 distVector = guyForm.position - form.position;
        float dist = distVector.magnitude;
        // While the hit clip plays, neither velocity nor clip is changed, so a shove finishes
        // before the chase resumes.
        if (!anims.IsPlaying(animHit.name)) {
            if (dist < eyeDistance && !guyG.IsDie) {
                if (!anims.IsPlaying(animMove.name)) {
                    anims.CrossFade(animMove.name, 0.2f);
                    body.isKinematic = false;
                    isWakeUp = true;
                }

                // The current fall speed replaces the height difference before normalizing, so the
                // whole vector is scaled to speedMove: a player 3 ahead on x while falling at -4
                // gives (3,-4,0), then (0.6,-0.8,0), then (2.4,-3.2,0).
                distVector.y = body.velocity.y;
                body.velocity = distVector.normalized * speedMove;
            } else {
                // стоим - тихонько плачем
                if (!anims.IsPlaying(animStand.name)) {
                    anims.CrossFade(animStand.name, 0.4f);
                    // Kinematic while idle, so physics does not push the standing enemy.
                    body.isKinematic = true;
                }
            }
        }
        // поворачиваемся в том напралении, куда бежим
        distVector = guyForm.position;
        // Aiming at the player's position at the enemy's own height turns it only around the
        // vertical axis. This runs even while the hit clip plays.
        distVector.y = form.position.y;
        form.LookAt(distVector);
    }
    /// <summary>
    /// Столкновение с Го
    /// </summary>
    /// <param name="c"></param>
    public void OnCollisionStay(Collision c) {
        string collisionTag = c.gameObject.tag;
        if (collisionTag == Tags.GUY) {
            if (!anims.IsPlaying(animHit.name)) {
                // Restarts the hit clip only when it is not already playing, so a contact that
                // lasts does not retrigger it every physics step.
                anims.Play(animHit.name);
                SendMessage("PlayTouch");

            }
            // отталкивание от Го
            Vector3 dist;
            Vector3 v = c.gameObject.transform.position - form.position;
            dist = v.normalized;
            // Only the world-x part of the unit direction is kept, and Translate applies it along
            // the enemy's own x axis, 0.35 per physics step.
            dist.y = dist.z = 0;
            form.Translate(dist * 0.35f);
        }
    }


    public void PlayHit() {
        anims.Play(animHit.name);
    }

    /// <summary>
    /// Столкновение с ударом Го
    /// </summary>
    /// <param name="c"></param>
    public void OnTriggerStay(Collider c) {
        // Stops a second trigger in the same step from spawning parts twice.
        if (destroyMe) {
            return;
        }
        
        string tag = c.tag;
        float forceAttack = 50;
        GuyAttack.Attack attack = guyAttack.attack;
        // A left-hand collider counts only while the attack is no.
        if (tag == Tags.GUY_HIT_HAND_L && attack == GuyAttack.Attack.no) {
            destroyMe = true;
        } else
        if (tag == Tags.GUY_HIT_HAND_R && attack == GuyAttack.Attack.rightHand) {
            destroyMe = true;
            c.SendMessage("PlayHit");
        } else
        if (tag == Tags.GUY_HIT_FIT && attack == GuyAttack.Attack.kick) {
            destroyMe = true;
            c.SendMessage("PlayHit");
        } else
        if (tag == Tags.GUY_HIT_FIT && attack == GuyAttack.Attack.slide) {
            destroyMe = true;
            // A slide throws the parts with force 10 instead of the default 50.
            forceAttack = 10f;
            c.SendMessage("PlayHit");
        }
        if (destroyMe) {
            // спаунимся запчасти
            ZombieParts parts = Instantiate(zombieParts, transform.position, transform.rotation) as ZombieParts;
            // The parts take the hit collider's position, the force and the unit direction from
            // the player to the enemy.
            parts.Hit(c.transform.position, forceAttack, (transform.position - guy.transform.position).normalized);
            Destroy(gameObject);
        }

    }

    public void PauseGame() {
        pauseGame = true;
        rigidbody.Sleep();
        // Pausing before Start has assigned anims still sleeps the body but records no clips.
        if (anims == null) {
            return;
        }
        foreach (AnimationState state in anims) {
            if (anims.IsPlaying(state.name)) {
                // Saves the speed before zeroing it, so NoPauseGame can restore each playing clip
                // exactly.
                animsPaused.AddFirst(new Guy.AnimPause(state, state.speed));
                state.speed = 0;
            }
        }
    }
    public void NoPauseGame() {
        pauseGame = false;
        rigidbody.WakeUp();
        while (animsPaused.Count > 0) {
            Guy.AnimPause a = animsPaused.First.Value;
            animsPaused.RemoveFirst();
            a.clip.speed = a.speed;
        }
    }
}
