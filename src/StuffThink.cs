/*
 * A breakable prop that breaks only once: either when GuyHit is called, or when a GUY_HIT_FIT
 * trigger stays inside it while the guy's GuyAttack.attack is not no. With a boxPart prefab it is
 * swapped for that shattered version. Without one it flies off whole, ignores the guy's collider
 * and is destroyed after two seconds.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Stuff/Think/Think")]
public class StuffThink : MonoBehaviour {
    public bool isThrow{
        get{ return stuffThrow; }
    }
    public StuffThinkPart boxPart;
    
    GameObject guy;
    public GameObject Guy{
        set{ guy = value; }
    }
    
    /// <summary>
    /// Latched true on the first break because OnTriggerStay fires every physics step.
    /// </summary>
    private bool stuffThrow;
    
    public void Awake(){
        tag = Tags.STUFF_BOX;        
    }

    public void GuyHit( Vector3 hit){
        stuffThrow = true;
        DestroyOnParts();
    }
    
    public void OnTriggerStay ( Collider c ){
        if ( stuffThrow ) {
            return;
        }
        
        string cTag = c.tag;
        // Needs guy to have been set, as PutThing does, before any contact.
        if( cTag == Tags.GUY_HIT_FIT && guy.GetComponent<GuyAttack>().attack != GuyAttack.Attack.no ) {
            stuffThrow = true;
            DestroyOnParts();
        }
    }
    
    private void DestroyOnParts(){
        if( boxPart ) {
            StuffThinkPart o = (StuffThinkPart)Instantiate( boxPart, transform.position, transform.rotation );
            // Enabling the part lets its one-shot Update scatter the pieces.
            o.enabled = true;
            Destroy ( gameObject );
        } else {
            if( audio && PlayerPrefs.GetInt ( DatasProfile.SOUND_MUTE ) == 0 ) audio.Play();
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.AddForce( Vector3.up * 15f + Vector3.forward *155, ForceMode.Impulse ); 
            // Stops the launched object from blocking or pushing the guy while it flies off.
            Physics.IgnoreCollision ( collider, guy.collider);
            Destroy ( gameObject, 2.0f );
        }
    }
}
