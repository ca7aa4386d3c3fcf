/*
 * Exposes the world position of the "locker" child, found once and cached.
 */
using UnityEngine;

public class GroundBg : MonoBehaviour{
	private Transform locker;
	
	public Vector3 LockerPositon{
		get{
			if(locker==null)
				locker=transform.FindChild("locker");
			return locker.position;
		}
	}
}
