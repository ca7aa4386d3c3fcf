/*
 * Writes the saved best splatter count, or 0 if never saved, into this object's TextMesh.
 */
using UnityEngine;

public class ShowBestSplatt : MonoBehaviour {
    // Use this for initialization
    public void Start(){
        GetComponent<TextMesh>().text = string.Format("{0}",PlayerPrefs.GetInt ( DatasProfile.SPLATTE_COUNT_BEST ) );
    }
}
