/*
 * Menu button that plays its press animation and click sound, then opens the game's page on an
 * arcade portal in the browser.
 */
using UnityEngine;

public class GoTo_Solvovex : MonoBehaviour
{
	public void Update()
	{
		Button.HitCheck(collider, Hit);
	}
	
	public void Hit() 
	{
		Animation a = animation;
		if (a != null && !a.isPlaying)
		{
			a.Play();
			
			if (audio && PlayerPrefs.GetInt( DatasProfile.SOUND_MUTE)==0)
				audio.Play();
		
			Application.OpenURL("http://www.arcadeportal.example/games/Arcade/Zombies-Don%27t-Run");			
		}		
	}
	
}
