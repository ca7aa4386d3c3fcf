using UnityEngine;

/// <summary>
/// Moves an object along an axis either at constant speed between two ends or on a cosine swing;
/// stays disabled until its ground piece comes into view (BunngleOnView calls Init).
/// </summary>
[AddComponentMenu("Scripts/FX/FX_LineMover")]
public class FX_LineMover : MonoBehaviour
{
	public DirectMove direct=DirectMove.horizontal;
	public float speed=0f;
	public float dystans=1f;
	public float sleepTime=0f;
	public bool lineMove=false;
	Vector3 firstPosition;
	Vector3 startPosition;
	float alfa=0f;
	static readonly float toRadians=Mathf.Deg2Rad;
	
	Vector3 currentSpeed=new Vector3();
	
	public Vector3 GetCurrentSpeed()
	{
		return currentSpeed;
	}

	/// <summary>
	/// Pauses the game.
	/// </summary>
	public void PauseGame()
	{
		enabled=false;
	}

	/// <summary>
	/// Resumes after the pause, once Init has run.
	/// </summary>
	public void NoPauseGame()
	{
		enabled=tForm!=null;
	}

	/// <summary>
	/// The ground piece holding this mover has been placed and came into view.
	/// </summary>
	public void BunngleOnView()
	{
		Init();
		enabled=true;
	}

	/// <summary>
	/// Sets the pause and disable obejct component
	/// </summary>
	public void Awake()
	{
		// Update must not run before Init sets tForm and the start positions, so the component
		// starts disabled.
		enabled=false;
	}
	
	/// <summary>
	/// Init the instance.
	/// </summary>
	public void Init()
	{
		tForm=transform;
		startPosition=tForm.position;
		firstPosition=tForm.position;
		lineStartPos=tForm.position;
		if(lineMove)
		{
			// speed is the travel time here, so speed 0 divides by zero; e.g. dystans 2, speed 4
			// gives 0.5 units per second.
			float tempSpeed=dystans/speed;
			if(direct==DirectMove.vertical)
			{
				lineMoveSpeed=new Vector3(0,tempSpeed,0);
			}
			else if(direct==DirectMove.horizontal)
			{
				lineMoveSpeed=new Vector3(tempSpeed,0,0);
			}
			else
			{
				lineMoveSpeed=new Vector3(tempSpeed,tempSpeed,0);
			}
			// The far end lies half the distance off the start, on the side given by the sign of
			// speed; the object bounces between it and the mirrored point.
			float deltaSpeed=speed>0?0.5f:-0.5f;
			float temp=dystans*deltaSpeed;
			lineStartPos.x+=(direct==DirectMove.horizontal || direct==DirectMove.both)?temp:0;
			lineStartPos.y+=(direct==DirectMove.vertical || direct==DirectMove.both)?temp:0;
			lineDystans=(startPosition-lineStartPos).magnitude;
		}
		else
		{
			// Starting at 180 degrees puts cos at -1, so the swing begins at the start position
			// instead of jumping.
			if(speed>0)
				alfa=alfa+180;
			
			// Halved to an amplitude: the swing spans the full dystans. Calling Init twice halves
			// it again.
			dystans=dystans*0.5f;
		}
		
		// firstPosition becomes the swing centre, one amplitude off the start; with speed 0 the
		// sign is negative.
		float side=speed>0?1:-1;
		float centreOffset=dystans*side;
		firstPosition.x += (direct==DirectMove.horizontal || direct==DirectMove.both)? centreOffset:0 ;
		firstPosition.y += (direct==DirectMove.vertical || direct==DirectMove.both)? centreOffset:0 ;
	}
	Vector3 lineMoveSpeed;
	
	// Update is called once per frame
	Transform tForm;
	Vector3 lineStartPos;
	float lineDystans;
	public void Update()
	{
		if(sleepTime>0)
		{
			sleepTime-=Time.deltaTime;
		}
		else
		{
			if(lineMove)
			{
				tForm.Translate(lineMoveSpeed*Time.deltaTime);
				Vector3 currentV=tForm.position-lineStartPos;
				float itemDystans=currentV.magnitude;
				// Reversal only happens once the object passes the end point, so a large frame
				// step can overshoot slightly.
				if(itemDystans>=lineDystans)
				{
					lineMoveSpeed*=-1;
				}
			}
			else
			{
				float swing=Mathf.Cos(toRadians*alfa)*dystans;
				Vector3 swingOffset=new Vector3((direct==DirectMove.horizontal || direct==DirectMove.both)? swing:0 ,
				                                (direct==DirectMove.vertical || direct==DirectMove.both)? swing:0,
				                                0);
				
				Vector3 currentPos=firstPosition+swingOffset;
				currentSpeed=swingOffset;
				transform.position=currentPos;
				// speed here is in degrees per second of the cosine phase.
				alfa+=speed*Time.deltaTime;
				
				if(alfa>360)
				{
					alfa-=360;
				}
				else if(alfa<-360)
				{
					alfa+=360;
				}
			}
		}
	}
	
	public enum DirectMove
	{
		horizontal=0,
		vertical=1,
		both=2
	};
}
