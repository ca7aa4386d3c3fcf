/*
 * Toggles the music mute preference, swaps the button image, and calls On or Off on the assigned
 * Music object when one is set.
 */
using UnityEngine;

public class Button_Music : MonoBehaviour
{
	public Texture2D imageOn, imageOff;
	public Music	music;
	
	public void Start()
	{
		// 0 means music is on; an unset key reads 0.
		int mute = PlayerPrefs.GetInt( DatasProfile.MUSIC_MUTE);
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
			
			int mute = PlayerPrefs.GetInt( DatasProfile.MUSIC_MUTE);
			if (mute==0)
			{
				mute = 1;
				renderer.material.mainTexture = 	imageOff;
				if (music!=null)
					music.Off();
			}
			else
			{
				mute = 0;
				renderer.material.mainTexture = 	imageOn;
				if (music!=null)
					music.On();					
			}
			PlayerPrefs.SetInt( DatasProfile.MUSIC_MUTE, mute);	
			
			// The click plays only when music was just switched on, because it checks the music
			// flag rather than the sound flag.
			if (audio && mute==0)
				audio.Play();			
		}		
	}
	
}
