/*
 * Swings or spins the object's children around its position by moving each child every frame,
 * while the parent's own rotation stays unchanged. Start records each child's starting position
 * and its distance from the parent. LateUpdate rotates the direction toward that recorded position
 * about the Z axis and places the child at the same distance. Each frame starts again from the
 * recorded position, so rotation error does not build up.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/FX/FX_Pendulum")]
public class Pendulum : MonoBehaviour
{
	public bool rotation=false;
	public float angle=45;
	public bool linearMove=false;
	float mDAngle;
	float mSpeed;
	Quaternion mFromAngle;
	Quaternion mToAngle;
	public float speedToPendulum=1f;


	/// <summary>
	/// Pauses the game.
	/// </summary>
	public void PauseGame()
	{
		enabled=false;
	}
	
	/// <summary>
	/// Resumes after the pause.
	/// </summary>
	public void NoPauseGame()
	{
		enabled=true;
	}

	class ChildRays
	{
		public float ray;
		public Vector3 firstPos;
		public Transform transform;

		public ChildRays(float r,Vector3 fp,Transform t)
		{
			ray=r;
			firstPos=fp;
			transform=t;
		}
	}
	
	List<ChildRays> mChildRays=new List<ChildRays>();
	List<Vector3> mChildFirstPos=new List<Vector3>();
	
	// Use this for initialization
	void Start ()
	{
		mDAngle=0;
		mFromAngle=Quaternion.Euler(0,0,-angle);
		mToAngle=Quaternion.Euler(0,0,angle);
		// The phase advances 360/(4*speedToPendulum) degrees per second, so one full swing takes
		// 4*speedToPendulum seconds; 1 gives 90 degrees per second.
		mSpeed=360f/(speedToPendulum*4);

		mChildFirstPos.Clear();
		mChildRays.Clear();
		
		Vector3 centerP=transform.position;
		
		foreach(Transform tform in transform)
		{
			// A child sitting exactly on the parent gets a zero distance and so stays on the
			// parent.
			mChildRays.Add(new ChildRays((tform.position-centerP).magnitude,tform.position,tform));
			mChildFirstPos.Add(tform.position-centerP);
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(rotation)
		{
			Quaternion curRot=Quaternion.Euler(0,0,mDAngle);
			Vector3 pos=transform.position;
			for (int i = 0; i < mChildRays.Count; i++)
			{
				Vector3 dist=mChildRays[i].firstPos-pos;
				dist=(((curRot * dist.normalized) * mChildRays[i].ray));
				mChildRays[i].transform.position=pos + dist;
			}			
			
			// In spin mode angle is a rate in degrees per second; for example, 45 gives a full
			// turn every 8 seconds.
			mDAngle +=angle*Time.deltaTime;
			// Wrapping keeps the phase within about ±360 degrees so the float stays precise over
			// long runs.
			if(mDAngle>360)
			{
				mDAngle-=360f;
			}
			else if(mDAngle<-360)
			{
				mDAngle+=360f;
			}
		}
		else
		{
			// The sine of the phase maps into 0..1; with angle 45, a phase of 0 gives 0 degrees,
			// 90 gives +45 and 270 gives -45, easing at both ends.
			float t = (1f + Mathf.Sin(mDAngle * Mathf.Deg2Rad))*0.5f;
			Quaternion curRot=Quaternion.Lerp(mFromAngle,mToAngle,t);			
			
			Vector3 pos=transform.position;
			for (int i = 0; i < mChildRays.Count; i++)
			{
				Vector3 dist=mChildRays[i].firstPos-pos;
				dist=(((curRot * dist.normalized) * mChildRays[i].ray));
				mChildRays[i].transform.position=pos + dist;
			}
			
			mDAngle +=mSpeed*Time.deltaTime;
			if(mDAngle>360)
			{
				mDAngle-=360f;
			}
			else if(mDAngle<-360)
			{
				mDAngle+=360f;
			}
		}
	}
}
