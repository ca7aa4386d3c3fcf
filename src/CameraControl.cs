/*
 * Follows the player along z at a fixed distance behind it. It eases x toward 60% of the player's
 * x, and y toward the player's height plus the camera's starting height. After StopCammera the
 * camera stops following, coasts forward at its last speed, and slows to a halt.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Camera/Control")]
public class CameraControl : MonoBehaviour
{
	/// <summary>
	/// Public tilt rotations: 10 degrees about x, and 1.5 degrees either way about z.
	/// </summary>
	public static readonly Quaternion 	SLIDE_DIRECT = Quaternion.AngleAxis( 10f, Vector3.right);
	public static readonly Quaternion 	LEFT_TURN    = Quaternion.AngleAxis(-1.5f, Vector3.forward);
	public static readonly Quaternion 	RIGHT_TURN   = Quaternion.AngleAxis( 1.5f, Vector3.forward);

	public Guy		guyControl;
	public float dystance=4.25f;
	
	private Transform		tform;
	private Transform 		guyTform;
	private Rigidbody		guyBody;
	private Quaternion		startRotation;
	private float			currentSlide;
	private bool			guyDie;
	
	private Vector3			cameraLastPos;
	private float			zSpeed;
	private float 			deltaPosY;

	
	public void Start()
	{
		tform = transform;
		startRotation = 				transform.rotation;
		guyTform = 			guyControl.transform;
		guyBody  = 			guyControl.rigidbody;
		
		// The camera's starting height, kept as its vertical offset above the player.
		deltaPosY = tform.position.y;
		
	}
	
	public void LateUpdate()
	{
		if (guyDie) 
		{
			Vector3 posi = tform.position;			
			// Lerp from 0 equals zSpeed times currentSlide, and currentSlide drops by 5 per
			// second, so coasting ends within 0.2 s. For example, zSpeed 0.1 at 50 fps moves 0.1,
			// then 0.09.
			posi.z += Mathf.Lerp(0,zSpeed,currentSlide);
			tform.position = posi;
			
			currentSlide = Mathf.Clamp( currentSlide - Time.deltaTime*5f,0,1);
			return;
		}
		
		Vector3 pos = tform.position;
		Vector3 guyPos = guyTform.position;
		
		// Ease factor: about 0.1 at 60 fps, so x closes roughly a tenth of the gap each frame.
		float t = Time.deltaTime * 6;
		
		// can't slow down
		if (pos.z + dystance > guyPos.z)
			return;
		
		cameraLastPos = pos;
		// z is snapped rather than eased, so after this step it sits exactly dystance behind the
		// player.
		pos.z = guyPos.z - dystance;
		
		
		pos.x = Mathf.Lerp(pos.x, guyPos.x * 0.6f, t);
		pos.y = Mathf.Lerp(pos.y, guyPos.y * 1f + deltaPosY, Time.deltaTime*5);
		tform.position = pos;
		
		// The z step of this frame, kept for the coast after StopCammera.
		zSpeed= pos.z - cameraLastPos.z;
	}

	
	public void StopCammera()
	{
		guyDie = true;
		currentSlide = 1f;
	}
}
