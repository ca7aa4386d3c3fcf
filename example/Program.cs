// The example host: does Unity's part for the game's scripts. It builds the scenes in code (Scenes),
// starts one, then runs typed commands (input devices, screen and editor) one a line from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		UnityEngine.Random.seed = 1;	// the same input gives the same run
		Host.Start(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!PlayerLoop.HasQuit && (line = Console.ReadLine()) != null)
			Host.Run(line);
	}
}

/// <summary>The command loop, shared by Program and the tests.</summary>
public static class Host
{
	/// <summary>Registers the scenes and loads the named one.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		PlayerLoop.Load(scene);
		PlayerLoop.Frame();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line. Input commands run at least one frame; show, find, prefs,
	/// gizmos and edit only look (a frame would change what they show, or leave edit mode).</summary>
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(a[0].Length).Trim();
		int h = Screen.height;
		try
		{
			switch (a[0])
			{
				case "wait": Wait(F(a[1])); break;
				case "click":
					if (a.Length > 2 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
						Input.Click(x, h - F(a[2]));
					else
					{
						GameObject go = Find(rest).FirstOrDefault();
						if (go == null) { Console.WriteLine("no object " + rest); return; }
						Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
						Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "click {0} at {1:0} {2:0}", rest, p.x, h - p.y));
						Input.Click(p.x, p.y);
					}
					PlayerLoop.Frame();
					break;
				case "touch": Touches(new Vector2(F(a[1]), h - F(a[2])), Vector2.zero, Math.Max(2, (int)Math.Round(F(a[3]) * 60))); break;
				case "drag": Touches(new Vector2(F(a[1]), h - F(a[2])), new Vector2(F(a[3]), -F(a[4])), 12); break;
				case "key": Key(a[1]); PlayerLoop.Frame(); break;
				case "hold": { KeyCode k = Key(a[1]); Input.Hold(k, true); Wait(F(a[2])); Input.Hold(k, false); break; }
				case "type": GUILayout.typed = rest; PlayerLoop.Frame(); break;
				case "press": GUILayout.pressed = rest; PlayerLoop.Frame(); break;
				case "select": GUILayout.selected = rest; PlayerLoop.Frame(); break;
				case "show": Show(); break;
				case "find": FindCommand(rest); break;
				case "prefs": Prefs(); break;
				case "gizmos": DrawGizmos(); break;
				case "edit": PlayerLoop.Edit(a[1]); break;
				case "load": PlayerLoop.Load(a[1]); PlayerLoop.Frame(); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	static void Wait(float s)
	{
		if (s < 1f / 60f)
			PlayerLoop.Frame();
		else
			PlayerLoop.Run(s);
	}

	/// <summary>Parses a KeyCode name and presses it (down, and held, this frame).</summary>
	static KeyCode Key(string name)
	{
		KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.Press(k);
		return k;
	}

	/// <summary>One touch over frames: Began at p, then moves of d spread over the middle frames
	/// (Stationary when d is zero), Ended on the last frame.</summary>
	static void Touches(Vector2 p, Vector2 d, int frames)
	{
		Vector2 step = d * (1f / (frames - 2));
		bool still = d.x == 0 && d.y == 0;
		for (int i = 0; i < frames; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended
				: still ? TouchPhase.Stationary : TouchPhase.Moved;
			Vector2 delta = phase == TouchPhase.Moved ? step : Vector2.zero;
			p += delta;
			Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = delta, phase = phase });
			PlayerLoop.Frame();
		}
		Input.SetTouches();
	}

	static void Show()
	{
		foreach (string s in GUI.LastFrame)
			Console.WriteLine(s);
		foreach (TextMesh t in Live<TextMesh>())
			Console.WriteLine("text " + t.name + ": " + t.text);
	}

	/// <summary>Components of the live scene objects (active, not assets).</summary>
	static IEnumerable<T> Live<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	/// <summary>Scene objects named so: live ones, then inactive ones the builder made.</summary>
	static IEnumerable<GameObject> Find(string name)
	{
		var all = Live<Transform>().Select(t => t.gameObject)
			.Concat(Scenes.Built.Where(g => g != null && !Scenes.IsAsset(g.transform)));
		return all.Where(g => g.name == name).Distinct();
	}

	static void FindCommand(string name)
	{
		List<Component> live = Live<Component>().ToList();
		bool any = false;
		foreach (GameObject go in Find(name))
		{
			any = true;
			Vector3 p = go.transform.position, e = go.transform.eulerAngles;
			var on = new List<string>();
			var off = new List<string>();
			var looks = new List<string>();
			foreach (Component c in live.Where(c => c.gameObject == go && !(c is Transform)))
			{
				bool enabled = c is Behaviour b ? b.enabled : c is Collider col ? col.enabled : c is Renderer r ? r.enabled : true;
				(enabled ? on : off).Add(c.GetType().Name);
				string look = Look(c);
				if (look != null)
					looks.Add("  " + c.GetType().Name + ": " + look);
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}, {3:0.00}) rot ({4:0}, {5:0}, {6:0}) {7}{8}{9}",
				name, p.x, p.y, p.z, e.x, e.y, e.z, go.activeInHierarchy ? "active" : "inactive",
				on.Count > 0 ? ": " + string.Join(", ", on) : "", off.Count > 0 ? "; disabled: " + string.Join(", ", off) : ""));
			looks.ForEach(Console.WriteLine);
		}
		if (!any)
			Console.WriteLine("no object " + name);
	}

	/// <summary>What the screen would show of a renderer, light, animation, audio source or mesh
	/// filter; null for other components.</summary>
	static string Look(Component c)
	{
		var ci = CultureInfo.InvariantCulture;
		if (c is Renderer r)
		{
			Material m = r.sharedMaterial;
			if (m == null)
				return "no material";
			Vector2 o = m.GetTextureOffset("_MainTex");
			return "material " + m.name + ", texture " + (m.mainTexture != null ? m.mainTexture.name : "none")
				+ (o.x != 0 || o.y != 0 ? string.Format(ci, ", offset ({0:0.000}, {1:0.000})", o.x, o.y) : "");
		}
		if (c is Light l)
			return string.Format(ci, "intensity {0:0.00}", l.intensity);
		if (c is Animation a)
		{
			var playing = a.Cast<AnimationState>().Where(s => s.enabled).Select(s => string.Format(ci, "{0} at {1:0.00}", s.name, s.time)).ToList();
			return playing.Count > 0 ? "playing " + string.Join(", ", playing) : "not playing";
		}
		if (c is AudioSource s)
			return string.Format(ci, "clip {0}, volume {1:0.00}, {2}{3}", s.clip != null ? s.clip.name : "none", s.volume,
				s.isPlaying ? "playing" : "stopped", s.mute ? ", muted" : "");
		if (c is MeshFilter f)
		{
			Vector3[] v = f.sharedMesh != null ? f.sharedMesh.vertices : new Vector3[0];
			return v.Length == 0 ? "0 vertices" : string.Format(ci, "{0} vertices, y {1:0.00} to {2:0.00}", v.Length, v.Min(x => x.y), v.Max(x => x.y));
		}
		return null;
	}

	static void Prefs()
	{
		string[] saved = PlayerPrefs.Saved();
		if (saved.Length == 0)
			Console.WriteLine("no saved prefs");
		foreach (string s in saved)
			Console.WriteLine("pref " + s);
	}

	/// <summary>Calls OnDrawGizmos and OnDrawGizmosSelected of every component, as the editor's
	/// scene view does, then prints the draws.</summary>
	static void DrawGizmos()
	{
		Gizmos.Drawn.Clear();
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (MonoBehaviour m in Live<MonoBehaviour>().ToList())
			foreach (string method in new[] { "OnDrawGizmos", "OnDrawGizmosSelected" })
			{
				MethodInfo mi = m.GetType().GetMethod(method, all, null, Type.EmptyTypes, null);
				if (mi == null || m == null) continue;
				Gizmos.matrix = Matrix4x4.identity;
				Gizmos.color = Color.white;
				try { mi.Invoke(m, null); }
				catch (TargetInvocationException e) { Console.WriteLine("exception in " + m.GetType().Name + "." + method + ": " + e.InnerException.Message); }
			}
		foreach (string s in Gizmos.Drawn)
			Console.WriteLine(s);
	}
}
