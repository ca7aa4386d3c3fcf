/*
 * Toggles the sound-effects mute preference that the other menu buttons check before playing their
 * click, and shows the matching on or off image.
 */
using UnityEngine;

public class Button_Sound : MonoBehaviour
{

	public Texture2D imageOn, imageOff;
	
	public void Start()
	{
		int mute = PlayerPrefs.GetInt( DatasProfile.SOUND_MUTE);
		if (mute==0)
			renderer.material.mainTexture = 	imageOn;
		else
			renderer.material.mainTexture = 	imageOff;
	}
	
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
			
			int mute = PlayerPrefs.GetInt( DatasProfile.SOUND_MUTE);
			if (mute==0)
			{
				mute = 1;
				renderer.material.mainTexture = 	imageOff;
			}
			else
			{
				mute = 0;
				renderer.material.mainTexture = 	imageOn;
			}
			
			PlayerPrefs.SetInt( DatasProfile.SOUND_MUTE, mute);			
			// Checks the value just saved, so the click is heard only when sound was just switched
			// on.
			if (audio && mute==0)
				audio.Play();
		}		
	}
}
