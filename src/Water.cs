/*
 * When the guy enters this trigger, plays the splash sound, stops the main camera and spawns a
 * fountain at the guy's x and z on the water's height, removed after three seconds.
 */
using UnityEngine;

public class Water : MonoBehaviour {
    public GameObject fountain;
    
    public void OnTriggerEnter ( Collider c ) {
        if( c.tag == Tags.GUY ){ 
            audio.Play();
            
            Vector3 pos = c.transform.position;
            // Uses the water's y so the fountain sits on the surface whatever the guy's height.
            Vector3 emmitPos = new Vector3 ( pos.x, transform.position.y, pos.z );    
            
            //Остановка камеры перед смертью и стартом анимации ныряния
            GameObject.FindWithTag ( "MainCamera" ).GetComponent<CameraControl>().StopCammera();
        
            GameObject fontana = Instantiate ( fountain, emmitPos, fountain.transform.rotation ) as GameObject;
                     
            Destroy (fontana, 3.0f); 
        }
    }
}
