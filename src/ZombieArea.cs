/*
 * Spawns enemy prefabs at random points in the rectangle spanned by this object's first two
 * children, at this object's own height. PutZombies, triggered through BunngleOnView, places each
 * ZombieCell's count of instances. It passes them the guy found in Start through SetGuy. In the
 * editor the zone is drawn as a translucent red slab with blue corner markers.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Zombie/Area")]
public class ZombieArea : MonoBehaviour {
    /// <summary>
    /// Each cell pairs a prefab with how many to spawn. A count of zero or less spawns none.
    /// </summary>
    public ZombieCell[] zombies;
    GameObject guy;
    
    [System.Serializable]
    public class ZombieCell{
        public GameObject zombie;
        public int count;
    }    
    
    public void BunngleOnView() {
        PutZombies();
    }
    
    public void PutZombies() {
        // Needs at least two children. Their order doesn't matter.
        Vector3 pos1 = transform.GetChild ( 0 ).position;
        Vector3 pos2 = transform.GetChild ( 1 ).position;
        
        // Min and max give Random.Range ascending bounds. Children at x 5 and 2 and z -1 and 3
        // give corners (2, y, -1) and (5, y, 3).
        Vector3 c1 = new Vector3 ( Mathf.Min( pos1.x, pos2.x ), transform.position.y, Mathf.Min( pos1.z, pos2.z ) );
        Vector3 c2 = new Vector3 ( Mathf.Max( pos1.x, pos2.x ), transform.position.y, Mathf.Max( pos1.z, pos2.z ) );
        
        foreach( ZombieCell cell in zombies ) {
            for( int i = 0, j = cell.count; i < j; i++ ) {
                Vector3 pos = new Vector3 ( Random.Range( c1.x, c2.x ), c1.y, Random.Range( c1.z, c2.z ) );
                
                GameObject zombie = Instantiate ( cell.zombie, pos, Quaternion.identity ) as GameObject;
                // DontRequireReceiver lets prefabs without a SetGuy method spawn without errors.
                zombie.SendMessage ( "SetGuy", guy, SendMessageOptions.DontRequireReceiver );
            }
        }
    }
    
    public void OnDrawGizmos(){
        // With fewer than two children there is no rectangle, so nothing is drawn.
        if( transform.GetChildCount() < 2 ) return;
        
        Color c = Color.red;
        c.a = 0.5f;
        Gizmos.color = c;
        
        
        List<Transform> childs = new List<Transform>();
        foreach( Transform child in transform ){
            childs.Add ( child );
        }
                
        Gizmos.DrawCube ( GetPositionZone(), GetSizeZone() );
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere ( childs[0].position, 0.1f );
        Gizmos.DrawSphere ( childs[1].position, 0.1f );
        
        Gizmos.DrawIcon ( (childs[0].position + childs[1].position ) * 0.5f + Vector3.up * 0.5f, "zombie", true );
    }
      
    private Vector3 GetSizeZone(){
        List<Transform> childs = new List<Transform>();
        
        foreach( Transform child in transform ){
            childs.Add ( child );
        }

        Vector3 pos1 = childs[0].position;
        Vector3 pos2 = childs[1].position;
        
       // Footprint is the absolute x and z spans, flattened to 0.1 high for the gizmo.
       return new Vector3 ( Mathf.Abs( pos1.x - pos2.x ), 0.1f, Mathf.Abs( pos1.z - pos2.z ) );
    }
    
    private Vector3 GetPositionZone(){
        List<Transform> childs = new List<Transform>();
        
        foreach( Transform child in transform ){
            childs.Add ( child );
        }

        if( childs.Count < 1 ){
            return Vector3.zero;
        }
        Vector3 pos1 = childs[0].position;
        Vector3 pos2 = childs[1].position;
        
        // The midpoint of the two children, used as the cube's centre.
        return Vector3.Lerp ( pos1, pos2, 0.5f );
    }
     
    // Use this for initialization
    public void Awake () {
        tag = Tags.ZOMBIE_CREATE_AREA;
    }
    
    public void Start(){
        guy = GameObject.FindWithTag ( Tags.GUY );
    }    
}
