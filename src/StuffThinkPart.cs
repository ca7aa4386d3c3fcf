/*
 * Scatters a shattered prop once. Start finds the guy and plays the break sound unless SOUND_MUTE
 * is nonzero. The first Update impulses every child rigidbody, ignores its collisions with the
 * guy, then disables itself and destroys the whole object two seconds later.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Stuff/Think/Part")]
public class StuffThinkPart : MonoBehaviour {
    GameObject guy;
    
    public void Start(){
        guy = GameObject.FindWithTag ( Tags.GUY );
        if( audio && PlayerPrefs.GetInt ( DatasProfile.SOUND_MUTE ) == 0 ) {
            audio.Play();
        }
    }
    
    public void Update(){
        foreach( Transform part in transform ){
            Rigidbody rigid = part.rigidbody;
            Vector3 pos = part.localPosition;
            pos = pos.normalized;
            // Scales both impulses per piece. At 0.8, the forward push is (randZ, 0.2, 1) × 21.6.
            float force = Random.Range ( 0.7f, 1.0f );
            float randZ = Random.Range ( -0.3f, 0.3f );
            
            rigid.isKinematic = false;
            rigid.useGravity = true;
            rigid.AddForce( ( Vector3.forward + new Vector3 ( randZ, 0.2f, 0 ) ) * 27f * force, ForceMode.Impulse ); 
            // Explosion centre is the normalised local offset plus one unit along +z, with radius
            // 0.5 and upward modifier 3.
            rigid.AddExplosionForce ( 10.0f * force, pos - Vector3.back, 0.5f, 3f ,ForceMode.Impulse );
            
            Physics.IgnoreCollision( part.collider, guy.collider);
        }
        // Disabling makes the scatter run on a single frame only.
        enabled = false;
        Destroy( gameObject, 2.0f );
    }
}
