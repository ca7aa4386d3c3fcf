/*
 * Plays the character's sound effects through the one AudioSource on this object, so each Play
 * call replaces whatever clip was sounding. Start must run before any Play method, since it caches
 * the source and applies the saved mute setting. Paired methods pick one of two variants at
 * random, and the hit variants won't restart their clip while it is still playing.
 */
using UnityEngine;

/// <summary>
/// Guy sound.
/// </summary>
public class GuySound : MonoBehaviour
{
	public AudioClip bat1;
	public AudioClip bat2;
	public AudioClip dieCar;
	public AudioClip dieWall;
	public AudioClip fall;
	public AudioClip getHit1;
	public AudioClip getHit2;
	public AudioClip jump1;
	public AudioClip jump2;
	public AudioClip jumpKick;
	public AudioClip kickSlideHit;
	public AudioClip slide;
	public AudioClip water;

	private AudioSource sound;

	public void Start()
	{
		// `audio` is the legacy shortcut to this object's AudioSource; the mute preference is read
		// only here, once.
		sound = audio;
		
		if(PlayerPrefs.GetInt(DatasProfile.SOUND_MUTE) != 0)
			sound.mute = true;
	}
	
	public void PlayBat1()
	{
		sound.clip = bat1;
		sound.Play();
	}

	public void PlayBat2()
	{
		sound.clip = bat2;
		sound.Play();
	}

	public void PlayBat()
	{
		// Random.Range with ints excludes 100, so 0..40 is 41 of 100 outcomes: about 41% first
		// clip, 59% second.
		if(Random.Range(0, 100) <= 40)
			PlayBat1 ();
		else
			PlayBat2 ();
	}

	public void PlayDieCar()
	{
		sound.clip = dieCar;
		sound.Play();
	}

	public void PlayDieWall()
	{
		sound.clip = dieWall;
		sound.Play();
	}

	public void PlayFall()
	{
		sound.clip = fall;
		sound.Play();
	}

	public void PlayGetHit1()
	{
		// Returns only when this same clip is still playing, so rapid repeated hits don't restart
		// it from the start; any other clip is still cut off.
		if(sound.clip == getHit1 && sound.isPlaying)
			return;

		sound.clip = getHit1;
		sound.Play();
	}

	public void PlayGetHit2()
	{
		if(sound.clip == getHit2 && sound.isPlaying)
			return;

		sound.clip = getHit2;
		sound.Play();
	}

	public void PlayGetHit()
	{
		if(Random.Range(0, 100) <= 40)
			PlayGetHit1 ();
		else
			PlayGetHit2 ();
	}

	public void PlayJump1()
	{
		sound.clip = jump1;
		sound.Play();
	}

	public void PlayJump2()
	{
		sound.clip = jump2;
		sound.Play();
	}

	public void PlayJump()
	{
		if(Random.Range(0, 100) <= 40)
			PlayJump1 ();
		else
			PlayJump2 ();
	}

	public void PlayJumpKick()
	{
		sound.clip = jumpKick;
		sound.Play();
	}

	public void PlayKickSlideHit()
	{
		sound.clip = kickSlideHit;
		sound.Play();
	}

	public void PlaySlide()
	{
		sound.clip = slide;
		sound.Play();
	}
	
	public void PlayWater()
	{
		sound.clip = water;
		sound.Play();
	}
}
