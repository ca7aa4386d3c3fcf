/*
 * Queue of ground bungles detached from the level containers. NextBungle pops from the tail,
 * filling the list on first use, and PutBungle puts a used bungle back near the tail or at the
 * head.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroundBunglePackage : MonoBehaviour {
	public 	GameObject[] levels;
	
	private LinkedList<GroundBungle> bungles;
	
	public GroundBungle NextBungle{
		get{
			if(bungles==null)
				bungles=FindAllBungles();
			if(bungles.Count>0){
				GroundBungle gb=bungles.Last.Value;
				bungles.RemoveLast();
				return gb;
			}
			return null;
		}
	}
	
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position,"package",true);
	}
	
	public void PutBungle(GroundBungle gb){
		gb++;
		// Range gives 0–9, so half the time the bungle becomes the next but one to be taken;
		// otherwise it is taken after all the others.
		if(bungles.Count<1){
			bungles.AddFirst(gb);
		}else if(UnityEngine.Random.Range(0,10)<5){
			bungles.AddBefore(bungles.Last,gb);
		}else{
			bungles.AddFirst(gb);
		}
	}
	
	public int BunglesCount{
		get{
			return bungles.Count;
		}
	}
	
	public LinkedList<GroundBungle> FindAllBungles(){
		LinkedList<GroundBungle> lb=new LinkedList<GroundBungle>();
		Transform level=null;
		Transform b=null;
		GroundBungle gb=null;
		for (int i = 0, s=levels.Length; i < s; i++) {
			level=levels[i].transform;
			while(level.GetChildCount()>0){
				b=level.GetChild(UnityEngine.Random.Range(0,level.GetChildCount()-1));
				// Detaching shrinks the child count so the loop ends; AddFirst places the first
				// level's bungles nearest the tail, so they come out first.
				b.parent=null;
				gb=b.GetComponent<GroundBungle>();
				if(gb!=null) lb.AddFirst(gb);
			}
		}
		return lb;
	}
}
