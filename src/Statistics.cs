/*
 * Shows a stats panel with total play time and three saved counters, and closes it on a tap, a
 * click or Escape. OnEnable reads the values from PlayerPrefs once, sets Button.lockButtons and
 * plays the showStats animation. OnGUI then redraws the images and labels every frame in a layout
 * scaled from an 800-unit width. A close request plays exitStats and schedules ExitStat, which
 * disables the component. That stops OnGUI and lets OnDisable clear the button lock.
 */
using UnityEngine;
using System;

public class Statistics : MonoBehaviour { 
    public Rect    bgPos;
    public float   bgAlfa;
    public Texture2D bgImage;
             
    /// <summary>
    /// Delay in seconds before ExitStat turns the panel off, which gives exitStats time to play.
    /// </summary>
    public static readonly float EXIT_TIME = 1.2f;
    
    public Rect    gameTimePos;
    public float   gameTimeAlfa;
    public Texture2D gameTimeImg;
    
    public Rect    distancsRunnerPos;
    public float   distancsRunnerAlfa;
    public Texture2D distancsRunnerImg;
    
    public Rect    distancsRoofPos;
    public float   distancsRoofAlfa;
    public Texture2D distancsRoofImg;
    
    public Rect    killSplatterPos;
    public float   killSplatterAlfa;
    public Texture2D killSplatterImg;
    
    public Rect    exitPos;
    public float   exitAlfa;
    public Texture2D exitImg;
    
    public Rect txtTime;
    public Rect txtRunner;
    public Rect txtSplater;
    public Rect txtRoof;
    
    public GUISkin skin;
    
    /// <summary>
    /// Set once a close is requested so that later frames don't schedule ExitStat again. OnEnable
    /// clears it for the next showing.
    /// </summary>
    private bool isExit;
    
    private TimeSpan statTime;
    private int      statRunner;
    private int      statSplatter;
    private int      statRoof;
    
    public void OnGUI(){
        // Scales every GUI rect by Screen.width / 800. At 1600 pixels wide the factor is 2, so a
        // rect at x 100 draws at x 200. Height uses the same factor to keep proportions.
        GUI.matrix = Matrix4x4.Scale( new Vector3( Screen.width / 800f, Screen.width / 800f, 1 ) );
        GUI.depth = 1;
        GUI.skin = skin;
        
        // The background goes first so the other images and the labels are drawn over it.
        GUIGameOver.Draw ( bgImage, bgPos, bgAlfa );
        GUIGameOver.Draw ( gameTimeImg, gameTimePos, gameTimeAlfa );
        GUIGameOver.Draw ( distancsRunnerImg, distancsRunnerPos, distancsRunnerAlfa );
        GUIGameOver.Draw ( killSplatterImg, killSplatterPos, killSplatterAlfa );
        GUIGameOver.Draw ( exitImg, exitPos, exitAlfa );
        GUIGameOver.Draw ( distancsRoofImg, distancsRoofPos, distancsRoofAlfa );
        
        GUI.color = Color.white;
        // TimeSpan normalises the summed seconds, so 3725 seconds shows as 01:02:05.
        GUI.Label ( txtTime,   string.Format("{0:00}:{1:00}:{2:00}", (int) statTime.TotalHours, statTime.Minutes, statTime.Seconds ) );
        GUI.Label ( txtRunner, string.Format("{0}", statRunner) ); 
        GUI.Label ( txtSplater, string.Format("{0}", statSplatter) ); 
        GUI.Label ( txtRoof, string.Format("{0}", statRoof) ); 
    }
    
    public void OnEnable(){
        Button.lockButtons = true;
        animation.Play ( "showStats" );
        isExit = false;
        
        //считывание статистики
        statTime = new TimeSpan ( 0, 0, PlayerPrefs.GetInt(DatasProfile.STAT_TIME_PLAY_RUNNER) 
                    + PlayerPrefs.GetInt(DatasProfile.STAT_TIME_PLAY_SPLATER) );
        // Counters are read once per showing, not every frame. GetInt yields 0 for keys never
        // saved, so a fresh profile shows zeros and 00:00:00.
        statRunner = PlayerPrefs.GetInt ( DatasProfile.STAT_RUNNER_DISTANCE );
        statSplatter = PlayerPrefs.GetInt ( DatasProfile.STAT_SPLATER_KILL );
        statRoof = PlayerPrefs.GetInt ( DatasProfile.STAT_ROOF_DISTANCE );
    }
    public void OnDisable(){
        Button.lockButtons = false;
    }
    
    public void OnDrawGizmos(){
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere ( transform.position, 0.3f );
    }
        
	// Use this for initialization
	public void Start () {
	}
	
    // Update is called once per frame
    public void Update(){
        if( isExit ) return;
        
        // Touch and mouse y grows upward from the bottom, but GUI rects grow downward from the
        // top, so y is flipped. On a 480-high screen, a touch at y 400 becomes GUI y 80.
        Vector2 screen = new Vector2 ( 0, Screen.height );
        for( int i = 0, j = Input.touchCount; i < j; i++ ){
            Touch t = Input.GetTouch(i);
            Vector2 pos = screen + new Vector2( t.position.x, -t.position.y );
            
            if( GUIGameOver.IsContains ( pos, exitPos ) ){
                Invoke ( "ExitStat", EXIT_TIME );
                isExit = true;
                animation.Play ( "exitStats" );
            }
        }
        
        // The mouse closes the panel on button release, tested against the same exitPos rect as
        // touches.
        if( Input.GetMouseButtonUp ( 0 ) ){
            Vector3 mpos = Input.mousePosition;
            Vector2 pos = new Vector2 ( mpos.x, -mpos.y ) + screen;
            if( GUIGameOver.IsContains ( pos, exitPos ) ){
                Invoke ( "ExitStat", EXIT_TIME );
                isExit = true;
                animation.Play ( "exitStats" );
            }            
        }
        // Escape closes the panel from anywhere, with no hit test.
        if( Input.GetKeyDown ( KeyCode.Escape ) ){
            Invoke ( "ExitStat", EXIT_TIME );
            isExit = true;
            animation.Play ( "exitStats" );
        }
    }
             
    /// <summary>
    /// Disabling stops OnGUI and runs OnDisable, which releases the button lock.
    /// </summary>
    private void ExitStat(){
        enabled = false;
    }
}
