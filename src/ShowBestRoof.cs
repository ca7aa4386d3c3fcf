using UnityEngine;

public class ShowBestRoof : MonoBehaviour
{
	public void Start()
	{
		// Shows the saved best roof distance, or 0 if none is stored.
		GetComponent<TextMesh>().text = string.Format("{0}", PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_BEST));
	}
}
