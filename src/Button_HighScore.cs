/*
 * Menu button that plays its press animation and click sound, then enables the assigned HighScore
 * component.
 */
using UnityEngine;

public class Button_HighScore : MonoBehaviour
{
	public HighScore highScore;
	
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
			
			highScore.enabled = true;			
		}		
	}
	
}
