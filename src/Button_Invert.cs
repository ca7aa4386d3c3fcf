/*
 * Toggles the saved flip setting for the virtual joystick and swaps the joystick texture to match
 * it.
 */
using UnityEngine;

public class Button_Invert : MonoBehaviour
{
	public Texture2D joyNormal;
	public Texture2D joyFlip;
	public Renderer joyRenderer;
	
	
	public void Start()
	{
		// An unset key reads 0, which shows the normal texture.
		int flip = PlayerPrefs.GetInt( DatasProfile.FLIP_VIRTUAL_CONTROL);
		if (flip==0)
			joyRenderer.material.mainTexture = joyNormal;
		else
			joyRenderer.material.mainTexture = joyFlip;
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
			if (audio && PlayerPrefs.GetInt( DatasProfile.SOUND_MUTE)==0)
				audio.Play();

			// 0 becomes 1 and any other stored value becomes 0. The texture is updated first, then
			// the new value is saved.
			int flip = PlayerPrefs.GetInt( DatasProfile.FLIP_VIRTUAL_CONTROL);
			if (flip==0)
			{
				flip = 1;
				joyRenderer.material.mainTexture = joyFlip;
			}
			else
			{
				flip = 0;
				joyRenderer.material.mainTexture = joyNormal;
			}
			PlayerPrefs.SetInt( DatasProfile.FLIP_VIRTUAL_CONTROL,flip);				
		}		
	}
}
