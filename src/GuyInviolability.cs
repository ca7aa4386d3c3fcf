using UnityEngine;

/// <summary>
/// Controls lightenings if guy invulnerable.
/// </summary>
public class GuyInviolability : MonoBehaviour
{
	// The mesh and the shape
	private SkinnedMeshRenderer mesh;

	// Access to guy activities controls
	private Guy guy;
	public MeshRenderer hat;

	// Lightering time
	public float blinkTime = 0.1f;

	// Activating and deactivating lightering
	private bool stopBlink;

	/// <summary>
	/// Initialize.
	/// </summary>
	public void Start()
	{
		mesh = GetComponent<SkinnedMeshRenderer>();
		guy = GameObject.FindWithTag(Tags.GUY).GetComponent<Guy>();
	}

	/// <summary>
	/// Start blink.
	/// </summary>
	public void StartBlink()
	{
		if(stopBlink)
			return;
		
		Invoke ("MeshOff", blinkTime);
		stopBlink = false;
	}

	public void MeshOff()
	{
		if(stopBlink)
			return;

		mesh.enabled = false;
		hat.enabled = false;
		Invoke("MeshOn", blinkTime);
	}

	public void MeshOn()
	{
		if(stopBlink)
			return;

		mesh.enabled = true;
		hat.enabled = true;

		if(guy.isInviolability)
			Invoke ("MeshOff", blinkTime);
	}
	
	public void StopBlink()
	{
		mesh.enabled = true;
		hat.enabled = true;
		stopBlink = true;
	}
}
