// Stand-in for the Unity engine (the host, not rebuilt): game objects, their components, tags,
// activation and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeState = true;
		internal bool keepOnLoad;
		/// <summary>True for objects kept out of play, as Unity keeps assets (prefabs).</summary>
		internal bool asset;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the tag manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (register) PlayerLoop.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return activeState; } internal set { activeState = value; } }
		public bool activeInHierarchy
		{
			get { return activeState && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeState) return;
			List<Behaviour> before = ActiveBehaviours();
			activeState = value;
			PlayerLoop.ActivationChanged(before, ActiveBehaviours());
		}

		List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			Collect(transform, list);
			return list;
		}
		static void Collect(Transform t, List<Behaviour> list)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is Behaviour) list.Add((Behaviour)c);
			foreach (Transform child in t.children) Collect(child, list);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			PlayerLoop.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>Calls the method on every component of this object that has it (public or not, with
		/// no argument or one); nothing reaches an inactive object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy && !destroyed)
			{
				foreach (Component c in components.ToArray())
				{
					MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName);
					if (m == null) continue;
					received = true;
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				PlayerLoop.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, and so null from FindWithTag,
			// unlike Unity, which throws for an undefined tag.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in PlayerLoop.LiveObjects())
				if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } internal set { gameObject_ = value; } }
		public Transform transform { get { return gameObject_.transform; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject_.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		/// <summary>Called on an engine component of a clone after Instantiate copied its fields
		/// memberwise: deep-copy internal collections here.</summary>
		internal virtual void OnCloned(Component source) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;
		internal int enabledFrame = -1;
		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (value == enabledState) return;
				enabledState = value;
				if (value) enabledFrame = PlayerLoop.frameCount;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}
}
