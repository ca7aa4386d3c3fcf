using UnityEngine;

/// <summary>
/// Start game and loads the necessary data.
/// </summary>
public class Load : MonoBehaviour
{
	public void Start()
	{
		DontDestroyOnLoad (gameObject);
		Application.LoadLevel ("game_runner");
	}

	public void LateUpdate()
	{
		if(Application.isLoadingLevel == false && Application.loadedLevelName == "game_runner") {
			Destroy(gameObject, 1f);
			enabled = false;
		}
	}
}
