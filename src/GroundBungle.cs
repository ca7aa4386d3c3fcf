/*
 * Ground segment with two child anchors, LockerFirst and LockerSecond. ConnectTo moves it so its
 * LockerFirst meets another segment's LockerSecond, and ++ counts how often it was put back into
 * the package.
 */
using UnityEngine;

public class GroundBungle : MonoBehaviour {
	public bool dontDestroy;
	private int visibleCount;
	private GameObject lockerFirst;
	private GameObject lockerSecond;

	public void Awake(){
		tag=Tags.GROUND_BUNGLE;
	}
	
	public void Start () {
		visibleCount=0;
	}

	public GameObject LockerFirst{
		get{
			if(lockerFirst==null){
				lockerFirst=transform.FindChild("LockerFirst").gameObject;
			}
			return lockerFirst;
		}
	}
	
	public GameObject LockerSecond{
		get{
			if(lockerSecond==null){
				lockerSecond=transform.FindChild("LockerSecond").gameObject;
			}
			return lockerSecond;
		}
	}
	
	public void ConnectTo(GroundBungle gb){
		// Keeps the offset from the root to LockerFirst: with the other LockerSecond at z=20 and
		// LockerFirst 5 behind the root, the root moves to z=25.
		transform.position=gb.LockerSecond.transform.position + (transform.position-LockerFirst.transform.position);
		BungleOnView();
	}
	
	public override string ToString(){
		return name;	
	}
	
	private void BungleOnView(){
		foreach(Transform t in transform){
			t.SendMessage("BunngleOnView",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public int VisibleCount{
		get{
			return visibleCount;	
		}
	}
	
	public static GroundBungle operator ++(GroundBungle gb){
		gb.visibleCount++;
		return gb;
	}
}
