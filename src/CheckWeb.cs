/*
 * In a web player build, loads levName when the page address does not contain the expected portal
 * host string.
 */
using System;
using UnityEngine;

public class CheckWeb : MonoBehaviour
{
	public String levName;
	
	public void Start()
	{
		if (Application.isWebPlayer && Application.absoluteURL.IndexOf("arcadeportal.example") < 0)
			Application.LoadLevel( levName);
	}
}
