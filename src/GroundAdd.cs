/*
 * Extends the ground by chaining bungles from the package. Start keeps appending until the newest
 * bungle's LockerSecond lies beyond this object's z, and each trigger by the newest bungle appends
 * one more.
 */
using UnityEngine;

public class GroundAdd : MonoBehaviour{
	private GroundBungle lastBungle;
	public  GroundBunglePackage packageBungles;
	public  GroundBungle firstBungle;
	
	public void Start(){
		Vector3 p=transform.position;
		Vector3 bp=firstBungle.LockerSecond.transform.position;
		GroundBungle gb=null;
		
		lastBungle=firstBungle;
		
		while(true){
			if(bp.z>p.z) break;
			gb=packageBungles.NextBungle;
			gb.ConnectTo(lastBungle); 	//ISSO CONECTA O NOVO BUNGLE COM O ANTIGO
			lastBungle=gb; 				//O NOVO BUNGLE AGORA É O ULTIMO DA FILA
			bp=lastBungle.LockerSecond.transform.position;
		}
	}
	
	public void OnTriggerEnter(Collider c){
		Transform ct=c.transform.parent;
		if(ct!=null){
			GroundBungle gt=ct.GetComponent<GroundBungle>();
			if(gt!=null){
				// Only the newest bungle extends the chain; a null lastBungle (package ran empty)
				// lets any bungle try again.
				if(lastBungle==null || gt.LockerSecond==lastBungle.LockerSecond){
					lastBungle=packageBungles.NextBungle;
					if(lastBungle!=null) lastBungle.ConnectTo(gt);
				}
			}
		}
	}
}
