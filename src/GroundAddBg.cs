/*
 * Spawns background pieces end to end in shuffled order: Start shuffles the prefabs, and every 0.1
 * s Update instantiates pieces at the current piece's locker until one lies beyond this object's
 * z.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroundAddBg : MonoBehaviour{
	public 	GroundBg 	startBg;
	public 	GroundBg[] 	bgs;
	private float time;
	private List<GroundBg> bgsList;
	
	public void Start(){
		List<GroundBg> tmpBgs=new List<GroundBg>();
		int r=0;
		bgsList=new List<GroundBg>();
		
		for (int i = 0,s=bgs.Length; i < s; i++) {
			tmpBgs.Add(bgs[i]);
		}
		
		while(tmpBgs.Count>0){
			r=UnityEngine.Random.Range(0,tmpBgs.Count);
			bgsList.Add(tmpBgs[r]);
			tmpBgs.RemoveAt(r);
			// Stopping at one remaining item lets the line below add it, so each prefab is listed
			// once.
			if(tmpBgs.Count<=1) break;
		}
		bgsList.Add(tmpBgs[0]);
	}

	public void OnDrawGizmos(){
		Vector3 p=transform.position;
		Gizmos.color=Color.white;
		Gizmos.DrawLine(p+Vector3.left,p+Vector3.right);
		Gizmos.DrawLine(p+Vector3.up,p+Vector3.down);
		Gizmos.DrawLine(p+Vector3.forward,p+Vector3.back);
		Gizmos.color=Color.red;
		Gizmos.DrawCube(p,Vector3.one*0.25f);
	}

	public void Update(){
		time+=Time.deltaTime;
		if(time<0.1f) return;
		time=0;
		
		Vector3 p=transform.position;
		Vector3 gbp=startBg.LockerPositon;
		GroundBg ngb=null;
		GroundBg b=null;
		
		while(true){
			if(gbp.z>p.z)break;
			b=bgsList[0];
			bgsList.RemoveAt(0);
			ngb=Instantiate(b,new Vector3(0,0,gbp.z),Quaternion.identity) as GroundBg;
			startBg=ngb;
			// The used prefab goes back at index 2 or later so it is not picked again right away;
			// with [B,C,D] left, A lands at index 2 or 3.
			bgsList.Insert(UnityEngine.Random.Range(2,bgsList.Count+1),b);
			gbp=startBg.LockerPositon;
		}
	}
}
