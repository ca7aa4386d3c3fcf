/*
 * Unlocks this object once the saved kill count reaches maxKillDistance, a count despite its name;
 * otherwise hides it and shows the kills still needed.
 */
using UnityEngine;

public class Locker_Roof : MonoBehaviour
{
	public GameObject lockerInfo;
	public TextMesh txtInfo;
	
	public int maxKillDistance = 200;

	// Use this for initialization
	public void Start ()
	{
		int currenKillCount = PlayerPrefs.GetInt(DatasProfile.STAT_SPLATER_KILL);
		
		int delta = maxKillDistance - currenKillCount;
		
		if(delta <= 0) {
			lockerInfo.SetActive (false);
			gameObject.SetActive (true);
		} else {
			lockerInfo.SetActive (true);
			gameObject.SetActive (false);
			
			// With 150 kills of 200, this shows 50.
			txtInfo.text = string.Format ("{0}", delta);
		}
	}
}
