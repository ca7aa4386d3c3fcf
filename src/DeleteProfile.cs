/*
 * Erases every saved preference when the scene starts, so scores, statistics and settings fall
 * back to their unset values.
 */
using UnityEngine;

public class DeleteProfile : MonoBehaviour
{
	public void Start()
	{
		PlayerPrefs.DeleteAll();
	}
}
