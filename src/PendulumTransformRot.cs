/*
 * Swings or spins the object itself about its local Z axis, so its children follow through the
 * transform hierarchy instead of being moved one by one. Start sets the swing limits and the phase
 * rate, and LateUpdate writes localRotation from a phase that advances each frame.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/FX/FX_PendulumTransformRot")]
public class PendulumTransformRot : MonoBehaviour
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
	
	List<Vector3> mChildFirstPos=new List<Vector3>();
	
	// Use this for initialization
	void Start ()
	{
		mDAngle=0;
		mFromAngle=Quaternion.Euler(0,0,-angle);
		mToAngle=Quaternion.Euler(0,0,angle);
		// One full back-and-forth swing takes 4*speedToPendulum seconds; for example, 2 gives 45
		// degrees of phase per second and an 8-second period.
		mSpeed=360f/(speedToPendulum*4);

		mChildFirstPos.Clear();
		
		Vector3 centerP=transform.position;
		
		foreach(Transform tform in transform)
		{
			mChildFirstPos.Add(centerP-tform.position);
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(rotation)
		{
			Quaternion curRot=Quaternion.Euler(0,0,mDAngle);
			transform.localRotation=curRot;
			
			// In spin mode the rotation is absolute rather than added, so wrapping the phase
			// causes no jump.
			mDAngle +=angle*Time.deltaTime;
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
			// The sine maps the phase to 0..1, so the swing slows at both limits of ±angle.
			float t = (1f + Mathf.Sin(mDAngle * Mathf.Deg2Rad))*0.5f;
			Quaternion curRot=Quaternion.Lerp(mFromAngle,mToAngle,t);			

			transform.localRotation=curRot;
			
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
