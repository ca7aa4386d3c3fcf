// Stand-in for the Unity engine (the host, not rebuilt): the player loop that the example host drives:
// scenes built by registered builders, Awake/OnEnable/Start, fixed steps, Update, Invoke, coroutines,
// LateUpdate, OnGUI, destroys and level loads; and the host's event log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly List<KeyValuePair<Coroutine, int>> coroutines = new List<KeyValuePair<Coroutine, int>>();
		static bool loading;
		static float fixedTime;
		internal static int frameCount;
		internal static string pendingLevel;

		/// <summary>Every event the host printed: scenes, URLs, sounds, logs.</summary>
		public static readonly List<string> Events = new List<string>();
		/// <summary>Where the host prints its events.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool HasQuit { get; internal set; }

		public static void Log(string line)
		{
			Events.Add(line);
			if (Output != null) Output(line);
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Loads the scene now: every object but those kept on load goes, the builder makes the
		/// new ones, then they wake.</summary>
		public static void Load(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			Build(name);
			Log("scene: " + name);
			if (Application.isPlaying) WakeAll();
		}

		/// <summary>Builds the scene as the editor holds it, not playing; the next frame enters play.</summary>
		public static void Edit(string name)
		{
			Application.isEditor = true;
			Application.isPlaying = false;
			Load(name);
		}

		/// <summary>Takes the object and its children out of play, as Unity keeps assets.</summary>
		public static void Asset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Transform c in go.transform.children) Asset(c.gameObject);
		}

		/// <summary>Drops every object, timer and input (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			destroys.Clear(); invokes.Clear(); coroutines.Clear(); Events.Clear();
			Time.time = 0; fixedTime = 0; frameCount = 0; pendingLevel = null; HasQuit = false;
			Application.isEditor = false; Application.isPlaying = true; Application.loadedLevelName = "";
			Input.EndFrame();
			Input.held.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds * 60)); i < n; i++) Frame();
		}

		public static void Frame()
		{
			if (!Application.isPlaying)
			{
				Application.isPlaying = true;
				WakeAll();
			}
			frameCount++;
			// Each frame adds exactly 1/60 s here, unlike Unity, where Time.deltaTime is the real
			// time the last frame took.
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Live<MonoBehaviour>().ToArray())
			{
				if (!m.started && m.awoken && Updates(m))
				{
					m.started = true;
					Call(m, "Start");
				}
			}
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.deltaTime = 1f / 60f;
			}
			CallAll("Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animation a in Live<Animation>().ToArray())
				if (a.enabled) a.Tick(Time.deltaTime);
			foreach (AudioSource s in Live<AudioSource>().ToArray())
				s.Tick(Time.deltaTime);
			CallAll("LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour m in Live<MonoBehaviour>().ToArray())
			{
				// OnGUI runs once per frame here, unlike Unity, which calls it several times a
				// frame, once per GUI event such as layout and repaint.
				if (!m.started || !Updates(m) || FindMethod(m.GetType(), "OnGUI") == null) continue;
				GUI.BeginOnGUI();
				Call(m, "OnGUI");
			}
			GUI.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			GUILayout.EndHostFrame();
			if (pendingLevel != null) Load(pendingLevel);
		}

		static bool Updates(MonoBehaviour m)
		{
			return m.enabled && m.enabledFrame < frameCount && !m.destroyed && m.gameObject.activeInHierarchy;
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>().ToArray())
				if (m.started && Updates(m)) Call(m, method);
		}

		static void RunInvokes()
		{
			foreach (Tuple<MonoBehaviour, string, float> i in invokes.Where(i => i.Item3 <= Time.time + 1e-4f).OrderBy(i => i.Item3).ToArray())
			{
				invokes.Remove(i);
				if (i.Item1 != null && i.Item1.gameObject.activeInHierarchy) Call(i.Item1, i.Item2);
			}
		}

		static void RunCoroutines()
		{
			foreach (KeyValuePair<Coroutine, int> c in coroutines.ToArray())
			{
				MonoBehaviour owner = c.Key.owner;
				if (owner == null || !owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.Value == frameCount) continue;
				if (!Guard(owner, "coroutine", c.Key.Step)) coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour m, string name, float due) { invokes.Add(Tuple.Create(m, name, due)); }
		internal static void AddCoroutine(Coroutine c) { coroutines.Add(new KeyValuePair<Coroutine, int>(c, frameCount)); }

		/// <summary>A script's exception is printed, as Unity's console does, and the loop goes on.</summary>
		static bool Guard(Object where, string what, Func<bool> action)
		{
			try { return action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Log("exception: " + e.GetType().Name + ": " + e.Message + " (" + where.name + " " + what + ")");
				return false;
			}
		}

		static void Call(MonoBehaviour m, string method)
		{
			MethodInfo mi = FindMethod(m.GetType(), method);
			if (mi != null) Guard(m, method, () => { mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new object[] { null }); return true; });
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static void Build(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("no scene named " + name);
			Application.loadedLevelName = name;
			loading = true;
			try { build(); }
			finally { loading = false; }
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		/// <summary>Every component of type T on live scene objects that are active in hierarchy.</summary>
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is T && !c.destroyed) yield return (T)c;
		}

		static bool Awake(GameObject go) { return !go.asset && !loading && Application.isPlaying && objects.Contains(go); }

		/// <summary>Adds an object and its children to the scene; they wake unless a scene is being built.</summary>
		internal static void Register(GameObject go)
		{
			AddTree(go);
			if (Awake(go)) WakeTree(go.transform);
		}
		static void AddTree(GameObject go)
		{
			if (!objects.Contains(go)) objects.Add(go);
			foreach (Transform c in go.transform.children) AddTree(c.gameObject);
		}
		static void WakeTree(Transform t)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
			foreach (Transform child in t.children.ToArray()) WakeTree(child);
		}
		static void WakeAll()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) WakeTree(go.transform);
		}
		static void Wake(Component c)
		{
			Animation a = c as Animation;
			if (a != null && a.enabled && a.playAutomatically) a.Play();
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || m.destroyed) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled && !m.destroyed) Call(m, "OnEnable");
		}

		internal static void ComponentAdded(Component c)
		{
			if (Awake(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
		}

		internal static void ActivationChanged(List<Behaviour> before, List<Behaviour> after)
		{
			if (before.Count + after.Count == 0 || !Awake((before.Count > 0 ? before[0] : after[0]).gameObject)) return;
			foreach (Behaviour b in before)
				if (!after.Contains(b) && b.enabled && b is MonoBehaviour && ((MonoBehaviour)b).awoken) Call((MonoBehaviour)b, "OnDisable");
			foreach (Behaviour b in after)
				if (!before.Contains(b)) Wake(b);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awoken || !Awake(m.gameObject) || !m.gameObject.activeInHierarchy) return;
			Call(m, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object o, float due) { destroys.Add(new KeyValuePair<Object, float>(o, due)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).awoken && c.gameObject.activeInHierarchy && Awake(c.gameObject))
					Call((MonoBehaviour)c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.enabled && m.awoken && go.activeInHierarchy && Awake(go)) Call(m, "OnDisable");
				c.destroyed = true;
			}
			go.transform.SetParentRaw(null);
			go.destroyed = true;
			objects.Remove(go);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s and read-only here, unlike Unity, where 0.02 is only the default and
		/// scripts may set it.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		/// <summary>800 x 480 unless the host sets another size.</summary>
		public static int width { get; set; } = 800;
		/// <summary>
		/// Width and height can be set here, unlike Unity, where Screen.width and Screen.height are
		/// read-only.
		/// </summary>
		public static int height { get; set; } = 480;
	}
}
