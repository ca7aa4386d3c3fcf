using UnityEngine;

/// <summary>
/// GUI for guy uses virtual arrows buttons and displaying a player's energy level.
/// It also uses pause and gameover controller which takes control to pause the game and determine wheter the player has lost based on energy level.
/// </summary>
[AddComponentMenu("Scripts/Guy/GUI")]
public class GuyGUI : MonoBehaviour
{
	// Virtual arrows buttons
	public Texture2D imgJump; // jump
	public Texture2D imgSlide; // slide
	public Texture2D imgHit; // hit
	public Texture2D imgMoveL; // move left
	public Texture2D imgMoveR; // move right
	public Rect buttonJumpPosition;
	public Rect buttonSlidePosition;
	public Rect buttonHitPosition;
	public Rect buttonMoveLPosition;
	public Rect buttonMoveRPosition;

	// Visualization of energy level
	public Texture2D imgGuiEnergy; // indicator background image
	public Texture2D imgEnergyLive; // indicator image
	public Rect imgGuiEPos; // space around the indicator
	public Rect imgELivePos; // indicator position
	public Rect energyPosition; // position of energy
	
	// Visualization of traveled distance
	public Rect txtPos; // distance traveled position
	
	//Skin for displaying the number of kills and the number of traveled distance
	public GUISkin skin;

	// Pause and gameover automatically determine a player's situation
	public GUIPause guiPause;
	public GUIGameOver guiGameOver;

	private Guy guy;

	private bool buttonJump; // true - there is a hit on the jump button
	private bool buttonSlide; // true - there is a hit on the slide button
	private bool buttonHit; // true - there is a hit on the hit button
	private bool buttonMoveL; // true - there is a hit on the move left button
	private bool buttonMoveR; // true - there is a hit on the move right button

	// Gets a value indicating whether this player should move left
	public bool IsMoveL {
		get { return buttonMoveL; }
	}

	// Gets a value indicating whether this player should move right
	public bool IsMoveR {
		get { return buttonMoveR; }
	}

	public bool IsSlide {
		get { return buttonSlide; }
	}

	public bool IsHit {
		get { return buttonHit; }
	}

	public bool IsJump {
		get { return buttonJump; }
	}

	// Gets the distance
	public int Distance {
		get { return (int) (transform.position.z - firstDistance.z); }
	}

	public float buttonAlfa = 0.25f; // control transparency level of virtual arrows buttons
	public float buttonAlfaOn = 1f; // control transparency level of virtual arrows buttons
	private float energy = 1f; // energy status
	private float visibleEnergy = 1f; // displayed energy
	private Vector3 firstDistance = Vector3.zero;
	
	private bool flipVirtualControl;

	private float colorAlfaCount = 1f;
	public static readonly float TIME_SHOW_HIDE = 3f;

	// Joystick drawing area, if you want to use a mobile device.
	public Rect joyZone;
	public Rect buttonJumpPositionF;
	public Rect buttonSlidePositionF;
	public Rect buttonHitPositionF;
	public Rect buttonMoveLPositionF;
	public Rect buttonMoveRPositionF;
	
	// text position kill in game
	public Rect txtKilledZombie;
	
	// pause button image
	public Texture2D imgPause;
	
	//Position button chancge to pause game
	public Rect imgPausePos;
	
	//Skin for pause button
	public GUISkin pauseSkin;
	
	// Start game function
	public void Start()
	{
		// We use this position to count the distance traveled
		firstDistance = transform.position;
		
		flipVirtualControl = PlayerPrefs.GetInt (DatasProfile.FLIP_VIRTUAL_CONTROL) != 0;
	}
	
	// The second type of variable to store the current number of kills
	private int countKilledZombie;

	// Rendering images using the GUI
	public void OnGUI()
	{
		if (guy == null)
			guy = GetComponent<Guy>();
		
		if (colorAlfaCount <= 0.01f)
			return;
			
		float guiScale = Screen.width / 800f;
		// scale of virtual arrows
		GUI.matrix = Matrix4x4.Scale(new Vector3(guiScale, guiScale, 1f));
		GUI.depth = 50; // Drawing order relative to other GUI elements

		// Draw the energy level
		Rect energy = energyPosition;
		energy.width *= visibleEnergy;

		Color c = Color.white;
		c.a = colorAlfaCount;
		GUI.color = c;
		GUI.DrawTexture(imgGuiEPos, imgGuiEnergy);
		
		GUI.BeginGroup(energy);
		GUI.DrawTexture(imgELivePos, imgEnergyLive);
		GUI.EndGroup();

		DrawControlerButton(imgMoveL, flipVirtualControl ? buttonMoveLPositionF : buttonMoveLPosition, buttonMoveL);
		DrawControlerButton(imgMoveR, flipVirtualControl ? buttonMoveRPositionF : buttonMoveRPosition, buttonMoveR);
		DrawControlerButton(imgHit, flipVirtualControl ? buttonHitPositionF : buttonHitPosition, buttonHit);
		DrawControlerButton(imgSlide, flipVirtualControl ? buttonSlidePositionF : buttonSlidePosition, buttonSlide);
		DrawControlerButton(imgJump, flipVirtualControl ? buttonJumpPositionF : buttonJumpPosition, buttonJump);
		
		GUI.skin = pauseSkin;
		
		GUI.color = Color.white;
		if(GUI.Button(imgPausePos, imgPause))
			Pause();
		
		GUI.skin = skin;
		
		Color textColor = Color.black;
		textColor.a = colorAlfaCount;

		GUI.color = textColor;
		GUIUtility.RotateAroundPivot(6, Vector2.zero);
		GUI.Label(txtPos, string.Format (" {0}", (int) (transform.position.z - firstDistance.z)));

		GUI.Label (txtKilledZombie, string.Format(" {0}", countKilledZombie));
	}

	public void Update()
	{
		TouchEvents();

		if(timeCointKilledZombie <= 0f) {
			countKilledZombie = PlayerPrefs.GetInt(DatasProfile.SPLATTE_COUNT_CURENT);
			timeCointKilledZombie = 0.5f;
		} else
			timeCointKilledZombie -= Time.deltaTime;

		CalculateEnergyLevel();
		
		// Pauses the game if the player clicks the escape key.
		if (Input.GetKeyDown (KeyCode.Escape) && !gameObject.GetComponent<Guy>().IsDie)
			Pause ();
		
		if(guiPause.enabled || guiGameOver.enabled) {
			colorAlfaCount = Mathf.Clamp (colorAlfaCount -= Time.deltaTime * TIME_SHOW_HIDE, 0f, 1f);
		} else {
			colorAlfaCount = Mathf.Clamp (colorAlfaCount += Time.deltaTime * TIME_SHOW_HIDE, 0f, 1f);
		}
	}

	/// <summary>
	/// Takes the energy.
	/// </summary>
	/// <param name='v'>usually hit bat and jump kick</param>
	public void TakeEnergy(float v)
	{
		// Subtract the energy value with the admitted v
		energy -= v;
		
		// Have enough strength? 
		if (energy <= 0f) {
			// No, then we broadcast a signal to completion
			gameObject.SendMessage("StopGame", Vector3.zero);
			guiGameOver.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private int touchIndex = -1; // control for touch stack
	private float timeCointKilledZombie;

	/// <summary>
	/// Handles the touch controle.
	/// </summary>
	private void TouchEvents()
	{
		// Clear the state of the touch control
		buttonJump = buttonHit = buttonSlide = buttonMoveL = buttonMoveR = false;

		Touch touch;
		Vector2 touchPosition;
		
		// Checks on all touch in the event heap and see if there is a registered hit on the arrow controls
		for (int i = 0, count = Input.touchCount; i < count; i++) {
			touch = Input.GetTouch(i);
			touchPosition = touch.position;
			touchPosition.y = Screen.height - touchPosition.y;

			if (!buttonMoveL)
				if (buttonMoveL = CheckControlerButton (flipVirtualControl ? buttonMoveLPositionF : buttonMoveLPosition, touchPosition)) continue;
			if (!buttonMoveR)
				if (buttonMoveR = CheckControlerButton (flipVirtualControl ? buttonMoveRPositionF : buttonMoveRPosition, touchPosition)) continue;
			if(!buttonHit)
				if (buttonHit = CheckControlerButton(flipVirtualControl ? buttonHitPositionF : buttonHitPosition, touchPosition)) continue;
			if(!buttonSlide)
				if (buttonSlide = CheckControlerButton(flipVirtualControl ? buttonSlidePositionF : buttonSlidePosition, touchPosition)) continue;
			if(!buttonJump)
				if (buttonJump = CheckControlerButton(flipVirtualControl ? buttonJumpPositionF : buttonJumpPosition, touchPosition)) continue;
		}
	}

	/// <summary>
	/// Calculates the energy level - tweening on the energy state of guy
	/// </summary>
	private void CalculateEnergyLevel()
	{
		visibleEnergy = Mathf.Lerp(visibleEnergy, energy, Time.deltaTime * 2f);
	}
	
	private void Pause()
	{
		guiPause.SendMessage("Pause", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Draws a virtual button in the joystick area, brighter while pressed.
	/// </summary>
	private void DrawControlerButton(Texture2D img, Rect button, bool pressed)
	{
		button.x += joyZone.x;
		button.y += joyZone.y;
		GUI.color = new Color(1f, 1f, 1f, (pressed ? buttonAlfaOn : buttonAlfa) * colorAlfaCount);
		GUI.DrawTexture(button, img);
	}

	/// <summary>
	/// Checks the controler button.
	/// </summary>
	/// <returns><c>true</c>, if controler button was checked, <c>false</c> otherwise.</returns>
	/// <param name="button">Button size of rectangle</param>
	/// <param name="v">stack touch event</param>
	private bool CheckControlerButton(Rect button, Vector2 v)
	{
		button.x += joyZone.x;
		button.y += joyZone.y;
		
		float guiScale = Screen.width / 800f; // scale of virtual arrows
		
		button.x*= guiScale;
		button.y *= guiScale;
		button.width *= guiScale;
		button.height *= guiScale;

		return button.Contains(v);
	}
}
