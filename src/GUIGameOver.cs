/*
 * Game-over overlay drawn with OnGUI in 800-pixel-wide design units and scaled to the screen
 * width. GameOver schedules Show, which enables the component; OnEnable then plays the show
 * animation and reads the run's current scores, and Show plays audio and schedules the ad. Update
 * maps touches and mouse releases into the same design space to start the back or again fades, and
 * opens a prefilled share link once per press.
 */
using System;
using UnityEngine;


public class GUIGameOver : MonoBehaviour
{
	/// <summary>
	/// Each Rect holds an image's center and size in design units; the alpha beside it is passed to
	/// Draw.
	/// </summary>
	public Rect					bgPos;
	public float 				bgAlfa;
	public Texture2D			bgImg;
 
	public Rect					bloodPos;
	public float 				bloodAlfa;
	public Texture2D			bloodImg;	
 
	public Rect					gameOverPos;
	public float 				gameOverAlfa;
	public Texture2D			gameOverImg;
	
	public Rect					youRunPos;
	public float 				youRunAlfa;
	public Texture2D			youRunImg;
	
	public Rect					youKillPos;
	public float 				youKillAlfa;
	public Texture2D			youKillImg;
	
	public Rect					sharePos;
	public float 				shareAlfa;
	public Texture2D			shareImg;
	
	public Rect					backPos;
	public float 				backAlfa;
	public Texture2D			backImg;
	
	public Rect					aganPos;
	public float 				aganAlfa;
	public Texture2D			aganImg;
	public AnimationClip		animButtonBack;
	public AnimationClip		animButtonAgain;
	public GUIFadeInOut			fadeOutAgain;
	public GUIFadeInOut			fadeOutBack;
	
	/// <summary>
	/// Delay in seconds between GameOver and the overlay appearing.
	/// </summary>
	public float				timeToShow=2f;
	public Rect 				txtYouRunn;
	public Rect 				txtYouKill;
	
	
	public GUISkin				skin;
	
	/// <summary>
	/// Stays true while the share area is held, so one press opens only one link.
	/// </summary>
	private bool 				lastPressShare;
	private AdmobStarter		adm;
	
	/// <summary>
	/// Read when the component is enabled, so the labels show the scores as they were at that
	/// moment.
	/// </summary>
	private int showRunnDistance;
	private int showSplatterKill;
	
	/// <summary>
	/// position holds the center, so the texture is shifted left and up by half its size.
	/// </summary>
	public static void Draw( Texture2D image, Rect position, float alfa)
	{	
		GUI.color = new Color(1,1,1,alfa);		
		
		Vector2 p = new Vector2( position.width/2, position.height/2);
		GUI.DrawTexture( new Rect(position.x-p.x, position.y-p.y, position.width, position.height),  image);
	}
	
	/// <summary>
	/// Converts a centered design-unit rect into screen pixels with a top-left origin. For example,
	/// a screen width of 1600 gives k = 2, and rect (400,300,100,50) becomes (700,550,200,100).
	/// </summary>
	public static bool IsContains( Vector2 p, Rect position)
	{
		Rect newPos = position;
		float k = Screen.width / 800f;

		
		newPos.x-= newPos.width/2;
		newPos.y-= newPos.height/2;
		
		newPos.x*= k;
		newPos.y*= k;
		
		newPos.width*= k;
		newPos.height*= k;
		
		return newPos.Contains(p);
	}
	
	/// <summary>
	/// Runs whenever the component becomes enabled, including when Show enables it.
	/// </summary>
	public void OnEnable()
	{
		animation.Play( "showGame");
		
		lastPressShare = false;
		
		string lName = Application.loadedLevelName;
		// The game_runner level reads the running distance; any other level reads the roof
		// distance.
		showRunnDistance = PlayerPrefs.GetInt( (lName=="game_runner") ? DatasProfile.RUNNING_DISTANCE_CURENT : DatasProfile.ROOF_DISTANCE_CURENT);
		showSplatterKill = PlayerPrefs.GetInt( DatasProfile.SPLATTE_COUNT_CURENT);
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon( transform.position, "System");
	}
	
	public void OnGUI()
	{
		// Width drives both axes, so the layout keeps its aspect ratio and scales with the screen
		// width.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 800f , Screen.width / 800f, 1f));
		GUI.depth = 40;		

		Draw( bgImg,  bgPos,  bgAlfa);
		Draw( bloodImg,  bloodPos,  bloodAlfa);
		Draw( gameOverImg,  gameOverPos,  gameOverAlfa);
		
		Draw( youRunImg,  youRunPos,  youRunAlfa);
		Draw( youKillImg,  youKillPos,  youKillAlfa);
		Draw( shareImg,  sharePos,  shareAlfa);
		Draw( backImg,  backPos,  backAlfa);
		Draw( aganImg,  aganPos,  aganAlfa);
		
		GUI.skin = 	skin;
		GUI.color = Color.black;
		GUI.Label( txtYouRunn, string.Format("{0}",showRunnDistance));
		GUI.Label( txtYouKill, string.Format("{0}",showSplatterKill));

	}
	
	/// <summary>
	/// Finds the object tagged adm on first use and caches its AdmobStarter; such an object must
	/// exist in the scene.
	/// </summary>
	public AdmobStarter GetAdm()
	{
		if (adm == null)
		{
			GameObject go = GameObject.FindWithTag( "adm");
			adm = go.GetComponent<AdmobStarter>();
		}
		
		return adm;
	}
	
	public void Update()
	{
		// Input positions start at the bottom left. Adding (0, height) to (x, -y) moves them to
		// GUI's top-left origin; on a 900-high screen, y 300 becomes 600.
		Vector2 screenPoin = new Vector2( 0, Screen.height);
		
		
		bool isHitShare=false;
		// Touches and a mouse release go through the same three checks, so either kind of input
		// triggers the buttons.
		for(int i=0;i<Input.touchCount;i++)
		{
			Touch n = Input.GetTouch(i);
			Vector2 p = screenPoin + new Vector2( n.position.x, -n.position.y);
			
			if (IsContains(p, backPos))
			{
				fadeOutBack.enabled = true;
				animation.Play( "backGame");
			}
			if (IsContains(p, aganPos))
			{		
				fadeOutAgain.enabled = true;
				animation.Play( "aganGame");
			}
			
			if (IsContains(p, sharePos))
			{		
				isHitShare = true;
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			Vector2 m = Input.mousePosition;
			Vector2 p = screenPoin + new Vector2( m.x, -m.y);
			
			if (IsContains(p, backPos))
			{
				fadeOutBack.enabled = true;
				animation.Play( "backGame");
			}
			if (IsContains(p, aganPos))
			{		
				fadeOutAgain.enabled = true;
				animation.Play( "aganGame");
			}
			
			if (IsContains(p, sharePos))
			{		
				isHitShare = true;
			}
			
		}
		
		// Any frame without a share hit clears the latch, so the next press can share again.
		if (isHitShare)
		{
			ShareTwitter();
		}
		else
		{
			lastPressShare = false;			
		}
	}
	
	
	public void GameOver()
	{
		// Invoke finds Show by name and calls it after timeToShow seconds.
		Invoke( "Show", timeToShow);
	}
	
	public void Show()
	{
		this.enabled = true;
		audio.Play();
		
		// The ad is requested 1.5 s after the overlay appears.
		Invoke( "ShowAd", 1.5f);
	}
	
	public void ShowAd()
	{
		GetAdm().ShowAdmob();
	}
	
	/// <summary>
	/// Builds a share message for the game_runner or game_splatter level and opens it. Any other
	/// level leaves txt null, which string.Format writes as empty text.
	/// </summary>
	private void ShareTwitter ()
	{
		if (lastPressShare)
			return;
		
		string lvlName = Application.loadedLevelName;
		string twt= "http://bit.ly/ZombiesDontRun";
		string mask0 = "http://twitter.com/share?text={0}&url={1}";
		string txt = null;
		if (lvlName == "game_runner")
		{
			var distance = PlayerPrefs.GetInt( DatasProfile.RUNNING_DISTANCE_CURENT);
			var mask = "I ran {0} meters in Zombies Don't Run game. Try to beat that ! ";
			txt = string.Format( mask, distance);
		}
		else
		   if (lvlName == "game_splatter")
		{
			var kills = PlayerPrefs.GetInt( DatasProfile.SPLATTE_COUNT_CURENT);
			var mask = "I killed {0} zombies in Zombies Don't Run game. Try to beat that ! ";
			txt = string.Format( mask, kills);
		}
		
		string url = string.Format( mask0, txt, twt);
		Application.OpenURL( url);
		
		lastPressShare = true;
		
	}
}
