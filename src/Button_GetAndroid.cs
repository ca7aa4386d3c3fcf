/*
 * Menu button that opens the game's Android store page after its press animation starts.
 */
using UnityEngine;

public class Button_GetAndroid : MonoBehaviour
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
				Application.ExternalEval( "window.open('https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID','_blank')");
			else		
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");			
		}		
	}
	
}
