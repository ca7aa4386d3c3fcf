/*
 * Sets the playback speed of the object's default animation clip once, at startup.
 */
using UnityEngine;

public class BgZombe : MonoBehaviour
{
	public float animSpeed = 1f;
	
	public void Start()
	{
		animation[ animation.clip.name].speed = animSpeed;
	}
	public void Update()
	{
	}
}
