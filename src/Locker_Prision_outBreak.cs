/*
 * Unlocks this object once the saved running distance reaches maxRunnDistance; otherwise hides it
 * and shows the lock panel with the distance still needed.
 */
using UnityEngine;

public class Locker_Prision_outBreak : MonoBehaviour
{
	public GameObject lockerInfo;
	public TextMesh txtInfo;

	public int maxRunnDistance = 7000;

	// Use this for initialization
	public void Start ()
	{
		int runnerDistance = PlayerPrefs.GetInt(DatasProfile.STAT_RUNNER_DISTANCE);

		int delta = maxRunnDistance - runnerDistance;

		if(delta <= 0) {
			lockerInfo.SetActive (false);
			gameObject.SetActive (true);

		} else {
			lockerInfo.SetActive (true);
			gameObject.SetActive (false);

			// With 5200 run of 7000, this shows 1800.
			txtInfo.text = string.Format ("{0}", delta);
		}
	}
}
