/*
 * Draws a red 0.3-radius gizmo sphere at this object's position; GUIGameOver finds it through the
 * adm tag and calls ShowAdmob.
 */
using UnityEngine;

public class AdmobStarter : MonoBehaviour
{
	public bool showOnStart=true;
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere( this.transform.position, 0.3f);
	}

	public void Start()
	{
	}
	
	public void ShowAdmob()
	{
	}
	
	public void HideAdmob()
	{
	}

}
