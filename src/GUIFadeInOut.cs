/*
 * Fades a full-screen texture. FadeIn goes from opaque to clear and then disables itself; FadeOut
 * goes from clear to opaque and then loads sceneName. firstWait delays the start of the fade.
 * While music is unmuted, an assigned music source has its volume moved opposite to the image
 * alpha.
 */
using UnityEngine;

public class GUIFadeInOut : MonoBehaviour
{
	public enum Fade
	{
		FadeIn,
		FadeOut
	};
	
	public Fade 		fade = Fade.FadeOut;
	public Texture2D	imgae;
	public float		firstWait;
	public float 		time = 1;
	public string		sceneName;
	public AudioSource 	music;
	
	private float		alfaFrom;
	private float		alfaTo;
	private float		currentAlfa;
	private bool		stopUpdate;
	private float		currentTime;
	
	
	public void Start()
	{
		stopUpdate = false;
		currentTime =0;
		
		if (fade == Fade.FadeIn)
		{
			alfaFrom = 1;
			alfaTo = 0;
			currentAlfa = 1;
		}
		else
		{
			alfaFrom = 0;
			alfaTo = 1;
			currentAlfa = 0;
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, (fade == Fade.FadeOut) ? "fade_in" : "fade");
	}
	
	public void OnGUI()
	{
		// Depth 0 is drawn above GUI with a higher depth, such as the game-over screen at 40.
		GUI.depth = 0;
		
		GUI.color = new Color(1,1,1,currentAlfa);
		// The rectangle starts 50 pixels beyond the top-left corner.
		GUI.DrawTexture( new Rect( -50f, -50f, Screen.width+50f, Screen.height+50f),  imgae);
	}
	
	public void Update()
	{
		if (stopUpdate)
			return;
		
		if (firstWait>0)
		{
			firstWait-=Time.deltaTime;
			return;
		}
			
		// Count alfa !
		currentAlfa = Mathf.LerpAngle(alfaFrom, alfaTo, currentTime/time);
		currentTime+=Time.deltaTime;		
		
		
		if (music != null && PlayerPrefs.GetInt( DatasProfile.MUSIC_MUTE)==0)
			music.volume = 1 - currentAlfa;
		
		if (currentTime >= time) 
		{
			stopUpdate = true;
			if (fade == Fade.FadeIn)
			{
				this.enabled = false;
			}
			else
			{
				// With a null or empty sceneName the screen simply stays faded out.
				if (sceneName!=null && sceneName.Length>0)
					Application.LoadLevel(sceneName);
			}
		}
	}
}
