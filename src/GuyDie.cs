/*
 * Runs once after death. Awake disables it, so Start waits until StopGame enables it. Start then
 * hides the shadow, retunes each ragdoll body and updates the best, current and total scores in
 * PlayerPrefs for the loaded mode. The first FixedUpdate pushes the spine forward at 30, flings
 * the hat, stops every other part, then disables the component.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuyDie : MonoBehaviour {
	private List<Guy.RagdollPart> rig = new List<Guy.RagdollPart>();
	public void Awake () {
		enabled = false;
	}
	public void Start () {
		transform.FindChild ("Shadow").gameObject.SetActive (false);
		rig = GetComponent<Guy>().GetRagdollParts ();
		foreach (Guy.RagdollPart r in rig) {	//одозначиь, че это кукла
			r.body.angularDrag 	= 3f;
			r.body.drag 		= 0.25f;
			r.body.mass 		*= 2;
			r.body.interpolation	= RigidbodyInterpolation.Extrapolate;
			r.body.collisionDetectionMode	= CollisionDetectionMode.Discrete;
			r.body.useConeFriction		= false;
		}

		//записать статистику
		string runner = "game_runner";
		string splatter = "game_splatter";
		string roofrunner = "game_roofrunner";
		string levelName = Application.loadedLevelName;
		if (levelName == runner) {
			// The best score is replaced only by a strictly greater distance, while the current
			// score is always overwritten and the total accumulates. Example: best 500, run 420:
			// the best stays and the total grows by 420.
			int distanceRunner = GetComponent<GuyGUI>().Distance;	//установить послденюю дистанцию

			int dist = PlayerPrefs.GetInt (DatasProfile.RUNNING_DISTANCE_BEST);
			if (distanceRunner > dist) {
				PlayerPrefs.SetInt (DatasProfile.RUNNING_DISTANCE_BEST, distanceRunner);	//сохранить лучшую дистанцию
			}
			PlayerPrefs.SetInt (DatasProfile.RUNNING_DISTANCE_CURENT, distanceRunner);
			
			//статистика
			int run = PlayerPrefs.GetInt (DatasProfile.STAT_RUNNER_DISTANCE);
			PlayerPrefs.SetInt (DatasProfile.STAT_RUNNER_DISTANCE, run + distanceRunner);
		}
		else
		if (levelName == splatter) {
			// Kills come from the current counter that Guy.Start reset to 0, so the total gains
			// only this run's kills.
			int curentKill = PlayerPrefs.GetInt (DatasProfile.SPLATTE_COUNT_CURENT);				//количество текущие
			int statKill = PlayerPrefs.GetInt (DatasProfile.STAT_SPLATER_KILL);					//количество статистика

			int count = PlayerPrefs.GetInt (DatasProfile.SPLATTE_COUNT_BEST);
			if (count < curentKill) {
				PlayerPrefs.SetInt (DatasProfile.SPLATTE_COUNT_BEST, curentKill);				// лучший счет
			}
			PlayerPrefs.SetInt (DatasProfile.STAT_SPLATER_KILL, statKill + curentKill);			// статистика
		}
		else
		if (levelName == roofrunner) {
			int distanceRoofrunner = GetComponent<GuyGUI>().Distance;
			int roofdist = PlayerPrefs.GetInt (DatasProfile.ROOF_DISTANCE_BEST);
			if (distanceRoofrunner > roofdist) {
				PlayerPrefs.SetInt (DatasProfile.ROOF_DISTANCE_BEST, distanceRoofrunner);
			}
			PlayerPrefs.SetInt (DatasProfile.ROOF_DISTANCE_CURENT, distanceRoofrunner);
			int run = PlayerPrefs.GetInt (DatasProfile.STAT_ROOF_DISTANCE);
			PlayerPrefs.SetInt (DatasProfile.STAT_ROOF_DISTANCE, run + distanceRoofrunner);
		}
		
	}
	public void FixedUpdate () {
		foreach (Guy.RagdollPart r in rig) {
			string n = r.form.name;
			if (n == "Bip01 Spine1") {
				r.body.velocity = Vector3.forward * 30; //чтоб не светился из-за угла
			}
			else
			if (n == "guy_hat" || n == "guy_baseball") {			//отделиь кепку
				// The hat is unparented, then launched with an impulse of (0, 5, 10) and a spin
				// about (1, 0, 1), with its angular velocity cap raised to 10.
				r.form.parent = null;
				r.body.AddForce(Vector3.forward*10 + Vector3.up * 5, ForceMode.Impulse);
				r.body.maxAngularVelocity = 10f;
				r.body.angularVelocity = (Vector3.right + Vector3.forward) * 10;
				r.body.constraints =  RigidbodyConstraints.None;
				r.body.angularDrag = 0.5f;
			}
			else {
				r.body.velocity = Vector3.zero;
			}
		}
		// Disabling here limits this loop to a single physics step.
		enabled = false;
	}
}
