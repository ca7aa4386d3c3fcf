/*
 * Breaks a dead enemy into flying pieces. Hit impulses each child rigidbody and stops every child
 * collider from touching the guy. It then readies ZombieSounds, plays a death sound, destroys the
 * object after three seconds and, in the game_splatter level, adds one to the current splatter
 * count.
 */
using UnityEngine;

public class ZombieParts : MonoBehaviour {
    public void Hit( Vector3 forcePos, float hightForce, Vector3 forceDirection ){
        Collider gC = GameObject.FindWithTag ( Tags.GUY ).collider;
        foreach( Transform child in transform ) {
            Rigidbody rigid = child.rigidbody;
          
            if( rigid != null ) {
                rigid.isKinematic = false;
                rigid.AddExplosionForce( hightForce, forcePos, 3.0f, 3.0f, ForceMode.Impulse );
                // Adds a forward push on top of the explosion. A forceDirection of (1, 0, 0) gives
                // (0.5, 0, 1) × 40 = (20, 0, 40).
                rigid.AddForce ( (Vector3.forward + forceDirection * 0.5f) * 40, ForceMode.Impulse );
            }
            
            Collider c = child.collider;
            if( c != null ) {
                Physics.IgnoreCollision ( c, gC );
            }
        }
        // Hit runs right after Instantiate, before Unity calls Start, so Start is called here to
        // set the audio source before PlayDie uses it.
        GetComponent<ZombieSounds>().Start();
        SendMessage( "PlayDie" );
     
        Destroy ( gameObject, 3.0f );
                
        if( Application.loadedLevelName == "game_splatter" ) {
            int temp = PlayerPrefs.GetInt ( DatasProfile.SPLATTE_COUNT_CURENT );
            PlayerPrefs.SetInt( DatasProfile.SPLATTE_COUNT_CURENT, ++temp );
        }
    }
}
