/*
 * Pause overlay. Pause enables the component, turns the music off, shows the ad banner, broadcasts
 * PauseGame to every MonoBehaviour and plays "showPause". While enabled, OnGUI draws the four
 * images and Update watches touches, mouse release and Escape. Resume runs at once on Escape, or
 * after the "resumePause" animation through a delayed EnablePause. Both paths end in NoPause,
 * which turns the music back on, hides the ad and broadcasts NoPauseGame.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour {
	/// <summary>
	/// Seconds the component stays enabled after a resume tap, while "resumePause" plays, before
	/// EnablePause disables it.
	/// </summary>
	private static readonly float TIME_TO_RESUME=0.65f;
	
	//IMAGENS
	public 		Rect 		bgPos;
	public 		float 		bgAlfa;
	public 		Texture2D 	bgImg;
	
	public 		Rect 		pausePos;
	public 		float 		pauseAlfa;
	public 		Texture2D 	pauseImg;
	
	public 		Rect 		backPos;
	public 		float 		backAlfa;
	public 		Texture2D 	backImg;
	
	public 		Rect 		resumePos;
	public 		float 		resumeAlfa;
	public 		Texture2D 	resumeImg;
	//END

	public 		GUIFadeInOut 	fadeOutBack;

	public 		AnimationClip 	animButtonBack;

	public 		AudioSource 	music;

	private AdmobStarter adm;
	
	public void Pause(){
		// Being enabled already means being paused already, so repeated calls do nothing.
		if(enabled) return;
		if(music!=null && PlayerPrefs.GetInt(DatasProfile.MUSIC_MUTE)==0)
			music.SendMessage("Off");
		if(PlayerPrefs.GetInt(DatasProfile.SOUND_MUTE)==0)
			audio.Play();
		enabled=true;
		GetAdm().ShowAdmob();
		MonoBehaviour[] ms = FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];
		foreach (MonoBehaviour m in ms) {
			// DontRequireReceiver lets objects without a PauseGame method ignore the message
			// instead of raising an error.
			m.SendMessage("PauseGame",SendMessageOptions.DontRequireReceiver);
		}
		animation.Play("showPause");
	}
	
	public void NoPause(){
		if(music!=null && PlayerPrefs.GetInt(DatasProfile.MUSIC_MUTE)==0)
			music.SendMessage("On");
		GetAdm().HideAdmob();
		MonoBehaviour[] ms = FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];
		foreach (MonoBehaviour m in ms) {
			m.SendMessage("NoPauseGame",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnDrawGizmos(){
		Gizmos.DrawIcon(transform.position,"System",true);
	}
	
	public void OnGUI(){
		// Scales the GUI uniformly so rects are laid out for an 800-pixel-wide screen; at 1600 px
		// wide everything is drawn twice as large.
		GUI.matrix=Matrix4x4.Scale(new Vector3(Screen.width/800f,Screen.width/800f,1f));
		GUI.depth=40;
		GUIGameOver.Draw(bgImg,bgPos,bgAlfa);
		GUIGameOver.Draw(pauseImg,pausePos,pauseAlfa);
		
		GUIGameOver.Draw(backImg,backPos,backAlfa);
		GUIGameOver.Draw(resumeImg,resumePos,resumeAlfa);
	}
	
	public AdmobStarter GetAdm(){
		// Looks up the object tagged "adm" on first use only and caches its AdmobStarter.
		if(adm==null){
			adm=GameObject.FindWithTag("adm").GetComponent<AdmobStarter>();
		}
		return adm;
	}
	
	public void Update(){
		Touch t;
		// Touch and mouse y grow upward from the bottom while GUI y grows downward from the top,
		// so (x, y) becomes (x, Screen.height - y) before the rect tests.
		Vector2 c=new Vector2(0,Screen.height),cPos;
		for (int i = 0; i < Input.touchCount; i++) {
			t = Input.GetTouch(i);
			cPos=c + new Vector2(t.position.x,-t.position.y);
			if(GUIGameOver.IsContains(cPos,backPos)){
				fadeOutBack.enabled=true;
				animation.Play("backPause");
			}
			if(GUIGameOver.IsContains(cPos,resumePos)){
				Invoke("EnablePause",TIME_TO_RESUME);
				animation.Play("resumePause");
			}
		}
		if(Input.GetMouseButtonUp(0)){
			Vector3 p=Input.mousePosition;
			Vector2 cp=new Vector2(p.x,-p.y) + c;
			if(GUIGameOver.IsContains(cp,backPos)){
				fadeOutBack.enabled=true;
				animation.Play("backPause");
			}
			if(GUIGameOver.IsContains(cp,resumePos)){
				Invoke("EnablePause",TIME_TO_RESUME);
				animation.Play("resumePause");
			}
		}
		// Escape resumes at once, without the resume animation or delay.
		if(Input.GetKeyDown(KeyCode.Escape)){
			enabled=false;
			NoPause();
		}
	}
	
	private void EnablePause(){
		enabled=false;
		NoPause();
	}
}
