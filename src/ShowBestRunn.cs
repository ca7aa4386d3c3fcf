using UnityEngine;

public class ShowBestRunn : MonoBehaviour
{
	public void Start()
	{
		// Shows the saved best running distance, or 0 if none is stored.
		GetComponent<TextMesh>().text = string.Format("{0}", PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_BEST));
	}
}
