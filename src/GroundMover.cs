/*
 * Builds an endless track from bungles placed in the scene, tagged GROUND_BUNGLE and named
 * "prefix-level_index". Start sorts them by level and index, parks all backgrounds except the
 * first pair at z=-1000, loads the first level into currentBungles and attaches one bungle after
 * the first. LateUpdate waits for a placed bungle's LockerSecond to fall behind this object's z,
 * frees or destroys it, and calls AddNewBungle. That method picks the least-used free bungle,
 * chains it after lastAdded and moves the oldest left and right backgrounds ahead. Once the last
 * level is loaded, its bungles are kept and reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroundMover : MonoBehaviour{
	public 		GameObject 			fristBgLeft;
	public 		GameObject 			firstBgRight;
	private 	float 				timeCount;
	
	private 	List<Transform> 	allBungles=new List<Transform>();
	private 	List<CurrentBungle> currentBungles=new List<CurrentBungle>();
	
	private 	List<GameObject> 	backgroundLeft=new List<GameObject>();
	private 	List<GameObject> 	backgroundRight=new List<GameObject>();
	
	/// <summary>
	/// Bungle placed most recently; the next one is attached at its LockerSecond.
	/// </summary>
	private 	CurrentBungle 		lastAdded;
	
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position+Vector3.up*0.5f,"builder",true);
	}
	
	public void OnDrawGizmosSelected(){
		GameObject[] bungles=GameObject.FindGameObjectsWithTag(Tags.GROUND_BUNGLE);
		Transform locker01; 
		Transform locker02;
		Vector3 scalelock=new Vector3(0.3f,0.3f,0.3f);
		
		Gizmos.color=Color.cyan;
		
		foreach (GameObject b in bungles){
			locker01=b.transform.FindChild("LockerFirst");
			locker02=b.transform.FindChild("LockerSecond");
			Gizmos.DrawCube(locker01.position,scalelock);
			Gizmos.DrawCube(locker02.position,scalelock);
			Vector3 midPoint=Vector3.zero;
			int count=0;
			foreach(Transform t in b.transform){
				midPoint+=t.localPosition;
				count++;
			}
			// Averages the children's local positions to mark the middle of the piece with a tall
			// box.
			midPoint/=count;
			Gizmos.DrawCube(midPoint+b.transform.position,new Vector3(0.5f,5f,0.5f));
		}
		
		GameObject[] bgLeft=GameObject.FindGameObjectsWithTag(Tags.BACKGROUND_LEFT);
		foreach(GameObject b in bgLeft){
			Gizmos.DrawCube(b.transform.FindChild("locker").position,scalelock);
			Vector3 midPoint=Vector3.zero;
			int count=0;
			foreach(Transform t in b.transform){
				midPoint+=t.localPosition;
				count++;
			}
			midPoint/=count;
			Gizmos.DrawCube(midPoint+b.transform.position,new Vector3(0.5f,5f,0.5f));
		}
		
		GameObject[] bgRight=GameObject.FindGameObjectsWithTag(Tags.BACKGROUND_RIGHT);
		foreach(GameObject b in bgRight){
			Gizmos.DrawCube(b.transform.FindChild("locker").position,scalelock);
			Vector3 midPoint=Vector3.zero;
			int count=0;
			foreach(Transform t in b.transform){
				midPoint+=t.localPosition;
				count++;
			}
			midPoint/=count;
			Gizmos.DrawCube(midPoint+b.transform.position,new Vector3(0.5f,5f,0.5f));
		}
	}
	
	public void Awake(){
		tag=Tags.GROUND_MOVER;
	}
	
	public void Start(){
		FindAllBungles();
		FindAllBackgrounds();
		TakeCurrentBungles();
		timeCount=0;
		//ADICIONA OS BUNGLES DE INICIO
		lastAdded=currentBungles[0];
		lastAdded.isVisible=true;
		lastAdded.visibleCount++;
		AddNewBungle();
	}
	
	public void LateUpdate(){
		timeCount+=Time.deltaTime;
		if(timeCount<0.2f) return;
		
		Vector3 position=transform.position;
		CurrentBungle bungleDelete=null;
		bool find=false;
		
		//PROCURA UM BUNGLE QUE VAI SER DELETADO
		foreach (CurrentBungle cb in currentBungles){
			if(cb.isVisible){
				if(cb.LockerSecond.position.z<(position.z)){
					// Kept bungles are only freed for reuse; all others leave the pool and are
					// destroyed. The break means at most one bungle is handled per pass.
					if(cb.dontDestroy)
						cb.isVisible=false;
					else bungleDelete=cb;
					find=true;
					break;
				}
			}
		}
		
		//DELETA O BUNGLE QUE SAIU DA VISAO
		if(bungleDelete!=null){
			currentBungles.Remove(bungleDelete);
			Destroy(bungleDelete.bungle.gameObject);
		}
		
		if(find){
			//ADICIONA UM NOVO BUNGLE PARA FRENTE
			AddNewBungle();
		}
	}
	
	private void AddNewBungle(){
		//PEGA O BUNGLE QUE FOI MENOS VISUALIZADO
		if(currentBungles.Count<=1){
			TakeCurrentBungles();
		}
		
		CurrentBungle temp=null;
		// Starting value above any expected visibleCount, so any free bungle beats it; the strict
		// < keeps the earliest one on ties.
		int count=268435455;
		
		for (int i = 0, s=currentBungles.Count; i < s; i++) {
			//LOGICA PARA PEGAR O LEVEL
			if(!currentBungles[i].isVisible){
				if(currentBungles[i].visibleCount<count){
					temp=currentBungles[i];
					count=temp.visibleCount;
				}
			}
		}
		
		// Backgrounds cycle: the front of each list moves to the back and is placed one piece
		// ahead, at the previous piece's position plus its locker's local z.
		GameObject bgGoLeft=backgroundLeft[0];
		backgroundLeft.Remove(bgGoLeft);
		backgroundLeft.Insert(backgroundLeft.Count,bgGoLeft);
		bgGoLeft.transform.position=fristBgLeft.transform.position + Vector3.forward*(fristBgLeft.transform.FindChild("locker").localPosition.z);
		GameObject bgGoRight=backgroundRight[0];
		backgroundRight.Remove(bgGoRight);
		backgroundRight.Insert(backgroundRight.Count,bgGoRight);
		bgGoRight.transform.position=firstBgRight.transform.position + Vector3.forward*(firstBgRight.transform.FindChild("locker").localPosition.z);
		fristBgLeft=bgGoLeft;
		firstBgRight=bgGoRight;
		
		//CONECTA O LEVEL VELHO COM O NOVO
		temp.bungle.position=lastAdded.LockerSecond.position + (temp.bungle.position-temp.LockerFirst.position);
		
		lastAdded=temp;
		lastAdded.isVisible=true;
		lastAdded.visibleCount++;

		foreach(Transform t in lastAdded.bungle){
			t.SendMessage("BunngleOnView",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void FindAllBungles(){
		GameObject[] bungles  =GameObject.FindGameObjectsWithTag(Tags.GROUND_BUNGLE);

		foreach (GameObject b in bungles){
			allBungles.Add(b.transform);
		}
		
		// Numeric order by level, then by index, so "lvl-01_2" comes before "lvl-01_10" and
		// "lvl-02_0" comes after both, unlike plain string order.
		allBungles.Sort(delegate(Transform first, Transform second) {
			//RECEBE O LVL E A SERIA DEPOIS O _ESCOLHER BUNGLE
			//Ex: lvl-01_0, o [0]=lvl-01 e [1]=0
			string[] f=first.name.Split('-')[1].Split('_');
			string[] s=second.name.Split('-')[1].Split('_');
			//RECEBE APENAS OS NUMEROS DA FASE
			int fr=int.Parse(f[0]);
			int sr=int.Parse(s[0]);
			//PROCURA PRIMEIRO O NIVEL COM PRIORIDADE
			int resulp=fr-sr;
			if(resulp==0){ 	//SE NÃO ACHAR, ENTÃO ORDENA OS NIVEIS
				//RECEBE APENASO NUMERO DEPOIS DO _
				return int.Parse(f[1])-int.Parse(s[1]);
			}
			return resulp;
		});
	}
	
	private void TakeCurrentBungles(){
		//DELETA OS BUNGLES QUE JÁ FORAM VISUALIZADOS
		int dontDestroyB=currentBungles.Count;
		
		int nextLevel=-1;
		int levelAtual=-1;
		foreach(Transform b in allBungles){
			//RECEBE O NOME DO LEVEL
			string[] f=b.name.Split('-')[1].Split('_');
			//RECEBE O NUMERO DA FASE
			levelAtual=int.Parse(f[0]);
			
			// Since allBungles is sorted by level, the walk stops at the first bungle of another
			// level.
			if(nextLevel>0 && levelAtual!=nextLevel){
				break;
			}
			
			currentBungles.Add(new CurrentBungle(b,false));
			
			nextLevel=levelAtual;
		}
		
		foreach(CurrentBungle cb in currentBungles){
			// Taking the loaded bungles out of allBungles lets the next call reach the following
			// level.
			allBungles.Remove(cb.bungle);
		}
		
		//PARA NAO DELETAR OS NIVEIS QUE ACABARAM
		if(allBungles.Count<=0){
			for (int i = dontDestroyB, s=currentBungles.Count; i < s; i++) {
				currentBungles[i].dontDestroy=true;
			}
		}
	}
	
	private void FindAllBackgrounds(){
		GameObject[] left =GameObject.FindGameObjectsWithTag(Tags.BACKGROUND_LEFT);
		GameObject[] right=GameObject.FindGameObjectsWithTag(Tags.BACKGROUND_RIGHT);
	
		foreach (GameObject b in left){
			if(b==fristBgLeft) continue;
			backgroundLeft.Add(b);
			// Parks unused backgrounds far behind the track, keeping their x, until AddNewBungle
			// moves them forward.
			b.transform.position=new Vector3(b.transform.position.x,0,-1000);
		}
		
		foreach (GameObject b in right){
			if(b==firstBgRight) continue;
			backgroundRight.Add(b);
			b.transform.position=new Vector3(b.transform.position.x,0,-1000);
		}
	}
	
	/// <summary>
	/// Pool entry for one bungle: isVisible marks it as placed on the track, visibleCount counts
	/// its placements, and the locker children are looked up once on construction.
	/// </summary>
	private class CurrentBungle{
		public 	Transform 	bungle;
		public 	bool 		dontDestroy;
		public 	bool 		isVisible;
		public 	int 		visibleCount;
		
		private Transform lockerFirst;
		private Transform lockerSecond;
		
		public CurrentBungle(Transform b,bool visible){
			bungle=b;
			isVisible=visible;
			dontDestroy=false;
			visibleCount=0;
			lockerFirst=b.FindChild("LockerFirst");
			lockerSecond=b.FindChild("LockerSecond");
		}
		
		public Transform LockerFirst{
			get{
				return lockerFirst;
			}
		}
		
		public Transform LockerSecond{
			get{
				return lockerSecond;
			}
		}
	}
}
