// Blank placeholder art (named textures, clips with lengths) and the small helpers the scene
// builders use to make objects as a Unity scene holds them.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Every object the builders made for the current scene, so that inactive ones can be found.</summary>
	public static readonly List<GameObject> Built = new List<GameObject>();
	static readonly List<GameObject> prefabs = new List<GameObject>();

	/// <summary>True for an object inside a prefab (an asset, out of play).</summary>
	public static bool IsAsset(Transform t)
	{
		for (; t != null; t = t.parent)
			if (prefabs.Contains(t.gameObject))
				return true;
		return false;
	}

	static void Scene(string name, System.Action build)
	{
		PlayerLoop.AddScene(name, () => { Built.Clear(); prefabs.Clear(); build(); });
	}

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
	static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
	static AudioClip Snd(string name, float length = 0.5f) { return new AudioClip(name, length); }

	static AnimationClip Clip(string name, float length, bool loop = false)
	{
		var c = new AnimationClip(name, length);
		if (loop)
			c.wrapMode = WrapMode.Loop;
		return c;
	}

	static Material Mat(string tex) { return new Material { name = tex, mainTexture = Tex(tex) }; }

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = V(x, y, z);
		if (tag != null)
			go.tag = tag;
		Built.Add(go);
		return go;
	}

	/// <summary>Takes a made object out of play as an asset, as a prefab is.</summary>
	static GameObject Prefab(GameObject go)
	{
		PlayerLoop.Asset(go);
		prefabs.Add(go);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
	{
		var b = Add<BoxCollider>(go);
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static CapsuleCollider Capsule(GameObject go, float height, float radius)
	{
		var c = Add<CapsuleCollider>(go);
		c.center = V(0, height / 2, 0);
		c.height = height;
		c.radius = radius;
		return c;
	}

	static Rigidbody Body(GameObject go, bool kinematic, float mass = 1)
	{
		var r = Add<Rigidbody>(go);
		r.isKinematic = kinematic;
		r.mass = mass;
		return r;
	}

	/// <summary>An Animation holding the clips; the first is its default clip.</summary>
	static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		var a = Add<Animation>(go);
		foreach (AnimationClip c in clips)
			a.AddClip(c, c.name);
		a.clip = clips[0];
		return a;
	}

	static AudioSource Sound(GameObject go, string clip, float length = 0.5f, bool loop = false)
	{
		var s = Add<AudioSource>(go);
		s.clip = Snd(clip, length);
		s.loop = loop;
		return s;
	}

	static T Rend<T>(GameObject go, string tex) where T : Renderer
	{
		var r = Add<T>(go);
		r.material = Mat(tex);
		return r;
	}

	static TextMesh Text(GameObject go, string text)
	{
		var t = Add<TextMesh>(go);
		t.text = text;
		return t;
	}

	static GameObject Cam(float x, float y, float z)
	{
		var go = Go("Main Camera", null, x, y, z, "MainCamera");
		Add<Camera>(go).fieldOfView = 60;
		return go;
	}

	/// <summary>A full-screen fade; a fade-out starts disabled and loads its scene when done.</summary>
	static GUIFadeInOut Fade(string name, GUIFadeInOut.Fade fade, string scene, AudioSource music, float time = 1f)
	{
		var f = Add<GUIFadeInOut>(Go(name));
		f.fade = fade;
		f.imgae = Tex("fade_black");
		f.time = time;
		f.sceneName = scene;
		f.music = music;
		f.enabled = fade == GUIFadeInOut.Fade.FadeIn;
		return f;
	}

	/// <summary>A music object: AudioSource and Music (which starts it 2 s in and fades it).</summary>
	static AudioSource MusicSource(string clip)
	{
		var go = Go("Music");
		AudioSource s = Sound(go, clip, 90f, true);
		Add<Music>(go);
		return s;
	}
}
