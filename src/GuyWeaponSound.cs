/*
 * Plays a random weapon hit clip on this object's AudioSource, muted by the saved setting, and
 * plays its default animation on collision.
 */
using UnityEngine;

public class GuyWeaponSound : MonoBehaviour
{
	public AudioClip hit1;
	public AudioClip hit2;

	private AudioSource sound;

	public void Start()
	{
		sound = audio;
		
		if(PlayerPrefs.GetInt(DatasProfile.SOUND_MUTE) != 0)
			sound.mute = true;
	}



	public void PlayHit()
	{
		// Same 41/59 split between the two clips as the character sounds.
		if(Random.Range(0, 100) <= 40)
			sound.clip = hit1;
		else
			sound.clip = hit2;
		sound.Play();
	}

	public void PlayColli()
	{
		animation.Play();
	}
}
