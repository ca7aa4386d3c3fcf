/*
 * Menu button that opens the game's iOS store page after its press animation starts.
 */
using UnityEngine;

public class Button_GetiOS : MonoBehaviour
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
			
			// Web player builds run script in the hosting page to open the link in a new window;
			// every other platform uses OpenURL.
			if (Application.platform == RuntimePlatform.OSXWebPlayer ||  Application.platform == RuntimePlatform.WindowsWebPlayer) 
				Application.ExternalEval( "window.open('https://itunes.apple.com/us/app/zombies-dont-run/idYOUR_IOS_APP_ID?l=pl&ls=1&mt=8','_blank')");
			else				
			Application.OpenURL("https://itunes.apple.com/us/app/zombies-dont-run/idYOUR_IOS_APP_ID?l=pl&ls=1&mt=8");			
		}		
	}
	
}
