/*
 * Destroys any zombie or box that enters this object's trigger.
 */
using UnityEngine;

public class GuyCliner : MonoBehaviour {

	public void OnTriggerEnter (Collider c) { 
		string tag = c.tag;
		if (tag == Tags.ZOMBIE || tag == Tags.STUFF_BOX) {
			Destroy (c.gameObject);
		}
	}
}
