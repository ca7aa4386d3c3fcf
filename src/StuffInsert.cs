/*
 * Places a StuffThink prefab at this marker. In the editor a single preview copy is kept as a
 * child for layout. At runtime PutThing spawns a real, unparented copy and hands it the object
 * tagged Guy. OnEnable clears any preview children, so none carry into play.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Stuff/Insert")]
public class StuffInsert : MonoBehaviour {
    public StuffThink stuffInsert;
    
    public enum ShowStatus{ disable = 0, enable = 1 }
    public StuffInsert.ShowStatus visible = ShowStatus.enable; 
    
    public void OnDrawGizmos(){	
        // The icon is drawn even when no prefab is assigned.
        Gizmos.DrawIcon(transform.position + Vector3.up * 0.5f, "insert" );
        
        // Preview upkeep runs only in the editor outside play mode. Zero children creates one
        // copy. More than one child deletes them all, and the next repaint then recreates exactly
        // one.
        if( stuffInsert != null && Application.isEditor && !Application.isPlaying ){
            if( visible == ShowStatus.enable ){
                int childsCount = transform.GetChildCount();
                
                if( childsCount == 0 ) {
                    StuffThink o = Instantiate ( stuffInsert, transform.position, transform.rotation ) as StuffThink;
                    o.transform.parent = transform;
                    o.name = o.name + " [IS ONLY TO THE EDIT HELPER]";
                                      
                }else if( childsCount > 1 ){
                    DeleteGizmoStuff();
                }
            }else{
                if( visible == ShowStatus.disable && transform.GetChildCount() > 0 ){
                    DeleteGizmoStuff();
                }
            }
        }
    }
    
    public void OnEnable(){
       DeleteGizmoStuff();
    }
    
    /// <summary>
    /// Forwards to PutThing, so each call spawns one more instance.
    /// </summary>
    public void BunngleOnView() {
        PutThing();
    }
    
    public void PutThing() {
        StuffThink rndObj = Instantiate ( stuffInsert, transform.position, transform.rotation ) as StuffThink;
        rndObj.transform.parent = null;
        // StuffThink needs this reference for its kick check and its collision ignoring.
        rndObj.Guy = GameObject.FindWithTag ( Tags.GUY );
    }
    
    private void DeleteGizmoStuff(){
        // Children are collected first because DetachChildren empties the hierarchy that would
        // otherwise be iterated.
        Transform[] cs = new Transform[ transform.GetChildCount() ];
            for( int i = 0, j = transform.GetChildCount(); i < j; i++ ) {
                cs[i] = transform.GetChild ( i );;
            }
            transform.DetachChildren();
            for( int i = 0; i < cs.Length; i++ ){
                // Outside play mode Destroy is not allowed, so DestroyImmediate removes the
                // previews at once.
                if ( Application.isEditor && !Application.isPlaying ) {
                    DestroyImmediate ( cs[i].gameObject );
                } else { 
                    Destroy( cs[i].gameObject );
                }
            }
    }
}
