/*
 * Marks a crate with the stuff-box tag and, when GuyHit is called, throws it free and destroys it
 * three seconds later.
 */
using UnityEngine;

public class StuffBox : MonoBehaviour {
    public void Awake(){
        tag = Tags.STUFF_BOX;
    }
    
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
    public void Update(){
	}
    
    public void GuyHit ( Vector3 hit ){
        // Unparenting and making the body non-kinematic lets the (0, 5, 10) impulse move it in
        // world space.
        transform.parent = null;
        rigidbody.isKinematic = false;
        rigidbody.AddForce( Vector3.up * 5f + Vector3.forward *10, ForceMode.Impulse ); 
        Destroy ( gameObject, 3.0f );
    }
}
