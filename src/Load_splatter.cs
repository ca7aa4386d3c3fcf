/*
 * Survives the switch to the splatter scene; once that scene is loaded it destroys itself a second
 * later, and disabling stops LateUpdate from scheduling it twice.
 */
using UnityEngine;

/// <summary>
/// Load and play game splatter.
/// </summary>
public class Load_splatter : MonoBehaviour
{
	public void Start()
	{
		DontDestroyOnLoad (gameObject);
		Application.LoadLevel ("game_splatter");
	}
	
	public void LateUpdate()
	{
		if(Application.isLoadingLevel == false && Application.loadedLevelName == "game_splatter") {
			Destroy(gameObject, 1f);
			enabled = false;
		}
	}
}
