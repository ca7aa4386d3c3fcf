/*
 * Keeps this object alive across loading the roof-runner scene, then once it is loaded schedules
 * its own destruction after one second and stops checking.
 */
using UnityEngine;

public class Load_roofrunner : MonoBehaviour
{
	public void Start()
	{
		DontDestroyOnLoad (gameObject);
		Application.LoadLevel ("game_roofrunner");
	}
	
	public void LateUpdate()
	{
		if(Application.isLoadingLevel == false && Application.loadedLevelName == "game_roofrunner") {
			Destroy(gameObject, 1f);
			enabled = false;
		}
	}
}
