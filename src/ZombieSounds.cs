/*
 * Plays a random one of three death clips or three touch clips through this object's AudioSource,
 * muted when SOUND_MUTE is nonzero. Start must run before any Play call because it sets the sound
 * field.
 */
using UnityEngine;

public class ZombieSounds : MonoBehaviour {
	// Use this for initialization
	public void Start () {
        sound = audio;
        if( PlayerPrefs.GetInt ( DatasProfile.SOUND_MUTE ) != 0 ) {
            sound.mute = true;
        }
    }
    
#region group1-----------------
    public AudioClip die1;
    public AudioClip die2;
    public AudioClip die3;
    
    private AudioSource sound;
    
    public void PlayDie1() {
        sound.clip = die1;
        sound.Play();
    }
    public void PlayDie2() {
        sound.clip = die2;
        sound.Play();
    }
    public void PlayDie3() {
        sound.clip = die3;
        sound.Play();
    }
    public void PlayDie() {
        // Range gives 0 to 19. Values 0 to 6 pick die1 (35%), 7 to 12 pick die2 (30%) and 13 to 19
        // pick die3 (35%).
        int rand = Random.Range ( 0, 20 );
        if( rand <= 6 ) {
            PlayDie1();
        } else if( rand <= 12 ) {
            PlayDie2();
        } else {
             PlayDie3();
        } 
    }
#endregion    
   
    
#region group2-----------------
    public AudioClip touch1;
    public AudioClip touch2;
    public AudioClip touch3;
    
    public void PlayTouch1() {
        sound.clip = touch1;
        // The clip is assigned even when the source is disabled, but it is played only when
        // enabled.
        if( sound.enabled ) {
            sound.Play();
        }
    }
    public void PlayTouch2() {
        sound.clip = touch2;
        if( sound.enabled ) {
            sound.Play();
        }
    }
    public void PlayTouch3() {
        sound.clip = touch3;
        if( sound.enabled ) {
            sound.Play();
        }
    }
    public void PlayTouch() {
        // Same split as PlayDie: 35%, 30% and 35% for touch1, touch2 and touch3.
        int rand = Random.Range ( 0, 20 );
        if( rand <= 6 ) {
            PlayTouch1();
        } else if( rand <= 12 ) {
            PlayTouch2();
        } else {
             PlayTouch3();
        } 
    }
#endregion
}
