// Stand-in for the Unity engine (the host, not rebuilt): the base of every engine object, with
// Instantiate, Destroy and a destroyed object that compares equal to null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, while Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Destroys at the end of the frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			PlayerLoop.ScheduleDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			PlayerLoop.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Component c in PlayerLoop.Live<Component>())
				if (type.IsInstanceOfType(c)) found.Add(c);
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		/// <summary>Clones the object with its children and components and returns the clone of what
		/// was passed (a GameObject or one of its components).</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(root, map);
			copy.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			PlayerLoop.Register(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyPose(src.transform);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool engine = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every public or [SerializeField] field is set, whatever its type and even
					// when marked NonSerialized. A list or non-Object reference value stays shared
					// with the original, and Objects inside a list are not remapped. Unity copies
					// only serializable fields and gives the clone its own lists and serializable
					// class instances.
					bool user = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!engine && !user) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			if (src is Behaviour) ((Behaviour)dst).enabledState = ((Behaviour)src).enabledState;
			if (engine) dst.OnCloned(src);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : value; }
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
