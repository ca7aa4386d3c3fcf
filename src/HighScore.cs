/*
 * Shows an online score table for three lists, first asking for a player name if none is saved. On
 * enable it reads the saved name, then CheckList walks the lists in order, submitting a newer
 * personal best or just reading, and AddToList fills scoreList from each reply. Indices 0, 1 and 2
 * line up across BOBMARK_LIST, scoreList, bestVal and the preference keys in CheckList and
 * TakeBestVal. OnDisable saves the name and tab and empties the lists, and Update adds touch-drag
 * scrolling with momentum.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class HighScore : MonoBehaviour
{
	/// <summary>
	/// Remembers one finger by its id; the operators compare only that id with a Touch, ignoring
	/// position.
	/// </summary>
	private class TouchId
	{
		public int id;
		public Vector2 position;
		
		public TouchId(int i, Vector2 p)
		{
			id = i;
			position = p;
		}

		public TouchId(Touch t)
		{
			id = t.fingerId;
			position = t.position;
		}

		public static bool operator ==(TouchId tid, Touch t)
		{
			return tid.id == t.fingerId;
		}
		
		public static bool operator !=(TouchId tid, Touch t)
		{
			return tid.id != t.fingerId;
		}
	}

	private TouchId touch;
	
	public Texture2D colorA, colorB;
	public GUISkin skin;
	public Texture2D bgImage;
	public Color selectColor, tableColor;
	
	/// <summary>
	/// Toolbar labels and the list names sent to the server; their order must match the score
	/// indices.
	/// </summary>
	public static readonly string[] BOBMARK_LIST = new string[] {"Highway","Prison","Falling"};
	public static readonly GUILayoutOption[] BOBMARK_LIST_OPTIONS = new GUILayoutOption[] { GUILayout.MaxWidth(300), GUILayout.MaxWidth(300), GUILayout.MaxWidth(300) };

	/// <summary>
	/// One score list per entry of BOBMARK_LIST, filled by AddToList and cleared in OnDisable.
	/// </summary>
	private List<Score>[] scoreList = new List<Score>[3];

	public void Awake()
	{
		scoreList[0] = new List<Score>();
		scoreList[1] = new List<Score>();
		scoreList[2] = new List<Score>();

		// Restores the tab last viewed; an unset key yields 0.
		selectedList = PlayerPrefs.GetInt(DatasProfile.LAST_LIST_SELECTED);
	}

	private string texUserName;
	private int selectedList;
	
	private Vector2 listPosition = Vector2.zero;
	private bool noUserName = true;

	public void OnEnable()
	{
		texUserName = PlayerPrefs.GetString(DatasProfile.USER_NAME, null);
		
		// An empty or missing name shows the name form instead of the table and delays fetching
		// until Submit.
		if(texUserName == null || texUserName.Length < 1) {
			texUserName = "player";
			noUserName = true;
		} else
			noUserName = false;
		
		// Raised while this table is open and lowered again in OnDisable.
		Button.lockButtons = true;

		TakeBestVal ();
		
		if(!noUserName)
			StartCoroutine (CheckList());
	}

	public void OnDisable()
	{
		Button.lockButtons = false;

		string userName = PlayerPrefs.GetString (DatasProfile.USER_NAME, null);
		
		if(!noUserName) {
			if(userName != null || userName.Length > 1) {
				if(userName != texUserName)
					PlayerPrefs.SetString(DatasProfile.USER_NAME, texUserName);
			}
		}

		PlayerPrefs.SetInt(DatasProfile.LAST_LIST_SELECTED, selectedList);
		
		// Cleared so the next OnEnable does not append the fetched rows after old ones.
		scoreList[0].Clear ();
		scoreList[1].Clear ();
		scoreList[2].Clear ();
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 0.3f);
	}

	private int[] bestVal = new int[3];
	public void OnGUI()
	{
		// Lays out in an 800-pixel-wide space scaled uniformly to the screen width.
		GUI.matrix = Matrix4x4.Scale (new Vector3(Screen.width / 800f, Screen.width / 800f, 1f));
		
		GUI.depth = 1;
		
		GUI.skin = skin;
		
		GUI.DrawTexture(new Rect(-10, -10, 810, 900), bgImage);
		
		Score s = null;
		
		if(noUserName) {
			GUI.BeginGroup(new Rect(170, 115, 550, 350));
			GUILayout.BeginVertical(GUILayout.MaxWidth(550), GUILayout.MinWidth(550));
	
			GUILayout.Label("if you change your name later,\nthe scores under a new name \nwill only appear after you \nimprove your current best score", GUILayout.MaxWidth(700));
			GUILayout.Label(" ", GUILayout.MaxWidth(550));
			
			GUILayout.BeginHorizontal(GUILayout.MaxWidth(550), GUILayout.MinWidth(550));
			texUserName = GUILayout.TextField(texUserName, GUILayout.MaxWidth(150), GUILayout.MinWidth(150));
			texUserName = CheckText(texUserName);
			// The name is saved before CheckList starts because insert requests send texUserName.
			if(GUILayout.Button("Submit", GUILayout.MaxWidth(150), GUILayout.MinWidth(150))) {
				noUserName = false;
				PlayerPrefs.SetString(DatasProfile.USER_NAME, texUserName);
				StartCoroutine (CheckList());
			}
			if(GUILayout.Button("Exit", GUILayout.MaxWidth(150), GUILayout.MinWidth(150)))
				enabled = false;
			
			GUILayout.EndHorizontal();
			
			GUILayout.EndVertical();
			GUI.EndGroup();
			
		} else {
			
			GUI.BeginGroup(new Rect(20, 20, 780, 400));
			
			GUILayout.BeginHorizontal(GUILayout.MaxWidth(760), GUILayout.MinWidth(760));
			texUserName = GUILayout.TextField(texUserName, GUILayout.MaxWidth(180), GUILayout.MinWidth(180));
			texUserName = CheckText(texUserName);
			selectedList = GUILayout.Toolbar(selectedList, BOBMARK_LIST, BOBMARK_LIST_OPTIONS);
			if(GUILayout.Button("Exit", GUILayout.MaxWidth(100), GUILayout.MinWidth(100)))
				enabled = false;
			
			GUILayout.EndHorizontal();
			
			listPosition = GUILayout.BeginScrollView(listPosition, GUILayout.MaxWidth(750), GUILayout.MaxHeight(320), GUILayout.MinWidth(750));
			
			List<Score> l = scoreList[selectedList];
			
			// This edits the shared skin's box style; rows alternate between colorA and colorB by
			// swapping after each row.
			GUI.skin.box.normal.background = colorA;
			
			for (int i = 0, count = l.Count; i < count; i++) {
				s = l[i];
				
				// Highlights the row holding this player's submitted best for the current list,
				// its alpha pulsing between 0.4 and 1.0.
				if(s.val == bestVal[selectedList] && s.nic == texUserName) {
					selectColor.a = Mathf.PingPong(Time.time * 1.2f, 0.6f) + 0.4f;
					GUI.skin.box.normal.textColor = selectColor;
				} else
					GUI.skin.box.normal.textColor = tableColor;
	
				GUILayout.BeginHorizontal();
				
				GUILayout.Box(string.Format("{0} ", i + 1), GUILayout.MaxWidth(70), GUILayout.MinWidth(70));
				GUILayout.Box(s.nic, GUILayout.MaxWidth(470), GUILayout.MinWidth(470));
				GUILayout.Box(string.Empty + s.val, GUILayout.MaxWidth(130), GUILayout.MinWidth(130));
				GUILayout.EndHorizontal();
				
				GUI.skin.box.normal.background = GUI.skin.box.normal.background == colorA ? colorB : colorA;;
			}
			
			GUILayout.EndScrollView();
			
			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Requests run one after another: each yield waits for its reply before parsing and starting
	/// the next list.
	/// </summary>
	private IEnumerator CheckList()
	{
		WWW www = null;
		
		www = CheckTheBest(BOBMARK_LIST[0], DatasProfile.RUNNING_DISTANCE_LAST_WRITE, PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_BEST, -1), PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_LAST_WRITE, -1));
		yield return www;
		
		AddToList (www, 0);
		
		www = CheckTheBest(BOBMARK_LIST[1], DatasProfile.SPLATTE_COUNT_LAST_WRITE, PlayerPrefs.GetInt(DatasProfile.SPLATTE_COUNT_BEST, -1), PlayerPrefs.GetInt(DatasProfile.SPLATTE_COUNT_LAST_WRITE, -1));
		yield return www;

		AddToList (www, 1);
		
		www = CheckTheBest(BOBMARK_LIST[2], DatasProfile.ROOF_DISTANCE_LAST_WRITE, PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_BEST, -1), PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_LAST_WRITE, -1));
		yield return www;
		
		AddToList (www, 2);
	}

	/// <summary>
	/// Keeps ASCII digits and letters, turns spaces and underscores into '_', drops everything else
	/// and stops at 30 characters; "Ann Lee!" becomes "Ann_Lee".
	/// </summary>
	private string CheckText(string txt)
	{
		char[] chrs = txt.ToCharArray();
		char[] kept = new char[30];

		int count = 0;
		int c = -1;
		
		for (int i = 0, countChrs = chrs.Length; i < countChrs; i++) {
			c = chrs[i];
			
			if((c >= 48 && c <= 57) || (c >= 65 && c <= 90) || (c >= 97 && c <= 122)) {
				kept[count++] = chrs[i];
			} else
				if(chrs[i] == ' ' || chrs[i] == '_')
					kept[count++] = '_';
			
			// Checked after each append, so count never passes the 30-slot buffer.
			if(count >= kept.Length)
				break;
		}
		
		return new string(kept, 0, count);
	}

	/// <summary>
	/// With no saved best (-1) or a best already sent, it only reads the list. When the last sent
	/// value is below the best, it inserts the best under the current name and records it as sent:
	/// best 500 and last sent 300 submit 500 and store 500, so the next visit only reads.
	/// </summary>
	private WWW CheckTheBest(string bobmarkList, string setLastWrite, int best, int lastSave)
	{
		WWW www = null;
		if(best == -1 || best == lastSave)
			www = new WWW("http://www.leaderboard.example/lb/zdr/read.php?list=" + bobmarkList);
		else if(lastSave < best) {
			www = new WWW("http://www.leaderboard.example/lb/zdr/insert.php?list=" + bobmarkList + "&user=" + texUserName + "&val=" + best);
			
			PlayerPrefs.SetInt(setLastWrite, best);
			
			// Refreshes bestVal so the row highlight matches the value just submitted.
			TakeBestVal ();
		} else
			www = new WWW("http://www.leaderboard.example/lb/zdr/read.php?list=" + bobmarkList);
		
		return www;
	}
	
	private void AddToList(WWW w, int indexList)
	{
		Debug.Log ("www: " + w.url);
		
		// Expects one "name:value" entry per line; lines without exactly one colon are skipped,
		// and rows keep the server's order, which sets the shown rank.
		string[] lines = w.text.Split('\n');
		string[] fields = null;
		
		for (int i = 0, countS = lines.Length; i < countS; i++) {
			fields = lines[i].Split(':');
			
			if(fields.Length == 2)
				scoreList[indexList].Add (new Score(fields[0], int.Parse (fields[1])));
		}
	}

	/// <summary>
	/// Uses the last submitted values, not the local bests, since those are what the table holds;
	/// unset keys read as 0.
	/// </summary>
	private void TakeBestVal()
	{
		bestVal[0] = PlayerPrefs.GetInt(DatasProfile.RUNNING_DISTANCE_LAST_WRITE);
		bestVal[1] = PlayerPrefs.GetInt(DatasProfile.SPLATTE_COUNT_LAST_WRITE);
		bestVal[2] = PlayerPrefs.GetInt(DatasProfile.ROOF_DISTANCE_LAST_WRITE);
	}
	
	private Vector2 deltaPos = Vector2.zero;
	public void Update()
	{
		// Follows only the first finger that touches; other fingers are ignored until it lifts.
		foreach (Touch t in Input.touches) {
			if(touch == null && t.phase == TouchPhase.Began) {
				touch = new TouchId(t);
			} else if(touch != null && touch == t && t.phase == TouchPhase.Ended) {
				touch = null;
			} else if(t.phase == TouchPhase.Moved && touch != null && touch == t) {
				deltaPos = t.deltaPosition * (40f * Time.deltaTime);
			}
		}
		
		listPosition += deltaPos;
		// Drag velocity decays by 20% per frame, so a released list keeps gliding: 10 becomes 8,
		// then 6.4.
		deltaPos *= 0.8f;
	}
	
	/// <summary>
	/// One table row: player name and score.
	/// </summary>
	private class Score
	{
		public string nic;
		public int val;
		
		public Score(string n, int v)
		{
			nic = n;
			val = v;
		}
	}
}
