/*
 * An enemy that stands idle until the guy comes within eyeDistance, then walks straight at him on
 * the y = 0 plane. Hitting it with the matching limb and attack replaces it with ZombieParts. The
 * guy is looked up lazily by tag in Update. destroyMe makes the break happen only once, and
 * PauseGame and NoPauseGame freeze and restore physics and playing animation speeds through
 * animsPaused.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {
    private GameObject guy;
    private Transform guyForm;
    
    private Transform form;
    private Rigidbody body;
    private Animation anims;
    
    private GuyAttack guyAttack;
    
    private Guy guyG;
    
    /// <summary>
    /// Playing states and their speeds, saved by PauseGame and drained by NoPauseGame.
    /// </summary>
    private LinkedList<Guy.AnimPause> animsPaused = new LinkedList<Guy.AnimPause>();
    
    /// <summary>
    /// Latched on a valid hit because Destroy takes effect only at the end of the frame, and
    /// further trigger callbacks could otherwise spawn a second ZombieParts.
    /// </summary>
    private bool destroyMe;
    
    private bool pauseGame;
    
    private bool isWakeUp;
    
    
    public float speedMove = 4.0f;
    /// <summary>
    /// Chase radius, also drawn as a blue wire sphere when the object is selected.
    /// </summary>
    public float eyeDistance = 14.0f;
    
    public AnimationClip animStand;
    public AnimationClip animMove;
    public AnimationClip animHit;
    
    /// <summary>
    /// Randomised by ±30% per instance in Start: 2.5 becomes a value between 1.75 and 3.25.
    /// </summary>
    public float animMoveSpeed = 2.5f;
    public float animStandSpeed = 2.5f;
    
    public ZombieParts zombieParts;
    

    public void OnDrawGizmosSelected() {
        Transform z = transform;
        Vector3 pos = z.position;
        
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere( pos, eyeDistance );        
    }
    
    /// <summary>
    /// Re-enables the component and clears destroyMe. The guy itself is found by tag in Update.
    /// </summary>
    public void SetGuy ( GameObject g ) {
        enabled = true;
        destroyMe = false;
    }
    
    public void Awake(){
        tag = Tags.ZOMBIE;
        enabled = true;
    }
    
    public void Start(){
        form = transform;
        body = rigidbody;
        
        // Requires a child named "zombie" that carries the Animation component.
        anims = transform.FindChild ( "zombie" ).animation;
        
        anims.Play ( animStand.name );
        anims[ animMove.name ].speed = Random.Range( animMoveSpeed * 0.7f, animMoveSpeed * 1.3f );
        anims[ animStand.name ].speed = Random.Range( animStandSpeed * 0.7f, animStandSpeed * 1.3f );
        
        pauseGame = false;
        isWakeUp = false;
    }
	
	// Update is called once per frame
	public void Update () {
        // Retries every frame until an object tagged Guy exists, then caches its transform,
        // GuyAttack and Guy.
        if( guy == null ) {
            guy = GameObject.FindWithTag ( Tags.GUY );
            if( guy == null ) return;
            guyForm = guy.transform;
            guyAttack = guy.GetComponent<GuyAttack>();
            
            guyG = guy.GetComponent<Guy>();
        } 
        // While paused, facing and y flattening are skipped as well as movement.
        if( pauseGame ) return;
        
        Vector3 gformV3 = guyForm.position - form.position;
        float distance = gformV3.magnitude;
        
        // While the hit clip plays, the move and stand states are left alone so the hit isn't cut
        // off.
        if( !anims.IsPlaying ( animHit.name ) ) {
            if ( distance < eyeDistance && !guyG.IsDie ) {
                if( !anims.IsPlaying( animMove.name ) ) {
                    anims.CrossFade ( animMove.name, 0.2f );
                    body.isKinematic = false;
                
                    isWakeUp = true;
                }
                gformV3.y = 0;
                // Horizontal chase velocity. An offset of (3, 1, 4) flattens to (3, 0, 4), which
                // normalises to (0.6, 0, 0.8) and gives (2.4, 0, 3.2) at speed 4.
                body.velocity = gformV3.normalized * speedMove;
            } else {
                if( !anims.IsPlaying( animStand.name ) ) {
                    anims.CrossFade( animStand.name, 0.4f );
                    // Kinematic while standing, so the body is not moved by physics.
                    body.isKinematic = true;
                }
            }
        } 
        

        // Faces the guy's x and z at height 0. The zombie is then pinned to y = 0, which keeps it
        // upright and on one plane.
        gformV3 = guyForm.position;
        gformV3.y = 0;
        form.LookAt( gformV3 );
        
        gformV3 = transform.position;
        gformV3.y = 0;
        transform.position = gformV3;
	}
    
    public void OnCollisionStay ( Collision c ){
        string cTag = c.gameObject.tag;
        
        if( cTag == Tags.GUY ){
            // The hit clip and the PlayTouch message start only when the clip isn't already
            // playing. SendMessage needs a receiver on this object, such as ZombieSounds.
            if( !anims.IsPlaying( animHit.name ) ) {
                anims.Play ( animHit.name );
                SendMessage( "PlayTouch" );
            }
            Vector3 reverseP;
            Vector3 pos = (c.gameObject.transform.position - form.position);
            reverseP = pos.normalized;
            reverseP.y = reverseP.z = 0;
            
            // Translate works in local space. A direction toward the guy of (0.6, 0, 0.8) keeps
            // only x and moves 0.21 along the zombie's own x axis.
            form.Translate ( reverseP * 0.35f );
        }
    }
    
    //для персов
    public void PlayHit(){
        anims.Play( animHit.name );
    }
    
    /// <summary>
    /// Valid hits are: left hand with attack no, right hand with rightHand, GUY_HIT_FIT with kick
    /// (force 50), and GUY_HIT_FIT with slide (force 10). Every hit except the left hand sends
    /// PlayHit to the hitting collider.
    /// </summary>
    public void OnTriggerStay ( Collider c ) {
        if( destroyMe ) return;
        
        string cTag = c.tag;
        float force = 50;
        GuyAttack.Attack attack = guyAttack.attack;
        
        if( cTag == Tags.GUY_HIT_HAND_L && attack == GuyAttack.Attack.no ) {
            destroyMe = true;
        } else if( cTag == Tags.GUY_HIT_HAND_R && attack == GuyAttack.Attack.rightHand  ) {            
            destroyMe = true;
            c.SendMessage ( "PlayHit" );
        } else  if( cTag == Tags.GUY_HIT_FIT && attack == GuyAttack.Attack.kick ) {
            destroyMe = true;
            c.SendMessage ( "PlayHit" );
        } else if( cTag == Tags.GUY_HIT_FIT && attack == GuyAttack.Attack.slide ) {
            destroyMe = true;
            force = 10;
            c.SendMessage ( "PlayHit" );
        }
        
        if( destroyMe ) {
            ZombieParts parts = (ZombieParts)Instantiate ( zombieParts, transform.position, transform.rotation );
            
            // The parts get the hitter's position, the force and the unit direction from the guy
            // to the zombie.
            parts.Hit ( c.transform.position, force, 
                        (transform.position - guy.transform.position).normalized );
            Destroy(this.gameObject);
        }
    }
    public void PauseGame(){
        pauseGame = true;

        // anims may still be null if the pause comes before Start. The rigidbody is put to sleep
        // even then.
        rigidbody.Sleep();
        
        if( anims == null ){
            return;
        }
        foreach( AnimationState ani in anims ){
            if( anims.IsPlaying ( ani.name ) ){
                animsPaused.AddFirst ( new Guy.AnimPause ( ani, ani.speed ) );
                // Speed 0 holds the pose without stopping the state, so NoPauseGame can resume it
                // where it was.
                ani.speed = 0;
            }
        }
    }
    
    public void NoPauseGame(){
        pauseGame = false;
        
        rigidbody.WakeUp();
        // Each entry restores its own state's speed, so the reverse order doesn't matter. The list
        // ends empty.
        while( animsPaused.Count > 0 ){
            Guy.AnimPause p = animsPaused.First.Value;
            animsPaused.RemoveFirst();
            p.clip.speed = p.speed;
        }
    }
}
