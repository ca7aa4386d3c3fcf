/*
 * Starts muted, and two seconds after Start plays the track with a fade-in unless the saved
 * music-mute setting is on. On and Off fade the volume over about 0.9 seconds by re-enabling
 * Update.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
	private AudioSource music;

	public void Awake()
	{
		music = audio;
		music.mute = true;
	}

	public void Start()
	{
		Invoke ("PlayMusic", 2f);
	}
	
	private void PlayMusic()
	{
		enabled = false;
		music.volume = 0f;

		if(PlayerPrefs.GetInt(DatasProfile.MUSIC_MUTE) != 0) {
			music.Stop ();
			music.volume = 0f;
			return;
		}
			
		music.Play ();
		On();
	}

	private float currenMusic;
	private float volumeTo;
	private float volumeFrom;

	public void Update()
	{
		// currenMusic falls from 1 to 0, so On's 1-to-0 endpoints raise volume from 0 to 1 and
		// Off's lower it; Off never stops playback.
		music.volume = Mathf.Lerp(volumeFrom, volumeTo, currenMusic);
		currenMusic -= Time.deltaTime * 1.1f;

		if(currenMusic <= 0f)
			enabled = false;
	}

	public void On()
	{
		music.mute = false;
		volumeFrom = 1f;
		volumeTo = 0f;
		currenMusic = 1f;
		enabled = true;

		if(!music.isPlaying)
			music.Play();
	}

	public void Off()
	{
		volumeFrom = 0f;
		volumeTo = 1f;
		currenMusic = 1f;
		enabled = true;
	}
}
