/*
 * Removes ground that has passed a trigger. When a bungle's LockerSecond enters, the bungle goes
 * back to the package if dontDestroy is set and is destroyed otherwise; any background child
 * destroys its parent.
 */
using UnityEngine;

public class GroundDelete : MonoBehaviour{
	public GroundBunglePackage packageBungles;

	public void Start(){
	}

	public void OnTriggerEnter(Collider c){
		Transform ct=c.transform.parent;
		string tag;
		if(ct!=null){
			tag=ct.tag;
			if(tag==Tags.GROUND_BUNGLE){
				GroundBungle gt=ct.GetComponent<GroundBungle>();
				if(gt!=null && gt.LockerSecond==c.gameObject){
					if(gt.dontDestroy){
						packageBungles.PutBungle(gt);
					}else{
						Destroy(ct.gameObject);
					}
				}
			}else if(tag==Tags.BACKGROUND_LEFT || tag==Tags.BACKGROUND_RIGHT){
				Destroy(ct.gameObject);
			}
		}
	}
}
