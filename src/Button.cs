/*
 * Shared click handling for 3D menu buttons. HitCheck raycasts a fresh mouse press from the main
 * camera and runs the callback when the ray hits the given collider. Hit plays the press
 * animation, plays the click sound unless it is muted, and enables a fade-out.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public GUIFadeInOut	fadeOut;
	public delegate void 	Action();
	/// <summary>
	/// Static, so setting it blocks every button that goes through HitCheck.
	/// </summary>
	public static bool lockButtons;
		
	public static void HitCheck( Collider c, Action a)
	{
		if (lockButtons)
			return;
		
		if( Input.GetMouseButtonDown(0) )
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);	
			
			// Only the first collider the ray hits counts, so a button behind another object is
			// not triggered.
			if( Physics.Raycast(ray, out hit) && hit.collider == c)	
				a();
		}
	}
	
	public void Update()
	{
		HitCheck(collider, Hit);
	}
	

	
	public void Hit() 
	{
		Animation a = animation;
		// Clicks are ignored while the press animation is still playing.
		if (a != null && !a.isPlaying)
		{
			a.Play();			
			// An unset mute key reads 0, so the sound plays by default.
			if (audio && PlayerPrefs.GetInt( DatasProfile.SOUND_MUTE)==0)
				audio.Play();
			
			fadeOut.enabled = true;			
				
		}		
	}
}
