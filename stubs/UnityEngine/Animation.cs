// Stand-in for the Unity engine (the host, not rebuilt): legacy Animation, its states and clips.
// There is no pose: a state only keeps its time, speed and whether it plays.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length { get; private set; }

		/// <summary>Host: a clip of the given name and length in seconds.</summary>
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		bool playing;

		public string name { get; }
		public float speed = 1;
		public float time;
		public int layer;
		public float weight = 1;
		public AnimationBlendMode blendMode;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }

		/// <summary>Whether the state plays; turning it off rewinds it.</summary>
		public bool enabled
		{
			get { return playing; }
			set { playing = value; if (!value) time = 0; }
		}

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		/// <summary>There is no pose to mix, so nothing is kept.</summary>
		public void AddMixingTransform(Transform mix, bool recursive = true)
		{
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();
		List<PlayMode> queueModes = new List<PlayMode>();
		AnimationClip defaultClip;

		/// <summary>Used by states whose clip's wrap mode is Default.</summary>
		public WrapMode wrapMode;
		/// <summary>Plays the default clip when the object wakes.</summary>
		public bool playAutomatically = true;

		/// <summary>The default clip: the one set, else the first added.</summary>
		public AnimationClip clip
		{
			get { return defaultClip ?? (states.Count > 0 ? states[0].clip : null); }
			set { defaultClip = value; }
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		/// <summary>Host: adds a clip as a state of the given name (replacing one of that name).</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			AnimationClip c = clip;
			if (c == null)
				return false;
			if (this[c.name] == null)
				AddClip(c, c.name);
			return Play(c.name);
		}

		/// <summary>Starts the state from 0 (a playing one keeps its time, as Unity documents) and
		/// stops the others of its layer, or all of them, dropping those queued there too.</summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			for (int i = queue.Count - 1; i >= 0; i--)
				if (queue[i] == s || mode == PlayMode.StopAll || queue[i].layer == s.layer)
					Dequeue(i);
			Begin(s, mode);
			return true;
		}

		/// <summary>Without blending this is Play.</summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Play(animation, mode);
		}

		/// <summary>Plays the state once the playing ones of its layer (or all, for StopAll) have
		/// ended; PlayNow plays it at once.</summary>
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
				return null;
			if (queue == QueueMode.PlayNow || !Blocked(s, mode))
				Play(animation, mode);
			else {
				int i = this.queue.IndexOf(s);
				if (i >= 0)
					Dequeue(i);
				this.queue.Add(s);
				queueModes.Add(mode);
			}
			return s;
		}

		public void Stop()
		{
			queue.Clear();
			queueModes.Clear();
			foreach (AnimationState s in states)
				s.enabled = false;
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s == null)
				return;
			int i = queue.IndexOf(s);
			if (i >= 0)
				Dequeue(i);
			s.enabled = false;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		/// <summary>Core, each frame while enabled: advances the playing states, stops the ones that
		/// do not loop past their end, then starts the queued ones that may start.</summary>
		internal void Tick(float dt)
		{
			foreach (AnimationState s in states) {
				if (!s.enabled)
					continue;
				s.time += s.speed * dt;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong)
					continue;
				if (w == WrapMode.ClampForever)
					s.time = Mathf.Clamp(s.time, 0, s.length);
				else if (s.time >= s.length || s.time < 0)
					s.enabled = false;
			}
			for (int i = 0; i < queue.Count;) {
				AnimationState s = queue[i];
				PlayMode mode = queueModes[i];
				if (Blocked(s, mode)) {
					i++;
					continue;
				}
				Dequeue(i);
				Begin(s, mode);
				s.time = 0;
			}
		}

		/// <summary>Core: a clone of an Animation gets its own states, not playing, of the same clips.</summary>
		internal override void OnCloned(Component source)
		{
			List<AnimationState> from = states;
			states = new List<AnimationState>();
			queue = new List<AnimationState>();
			queueModes = new List<PlayMode>();
			foreach (AnimationState s in from)
				states.Add(new AnimationState(s.clip, s.name));
		}

		void Begin(AnimationState s, PlayMode mode)
		{
			foreach (AnimationState o in states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer))
					o.enabled = false;
			s.enabled = true;
		}

		bool Blocked(AnimationState s, PlayMode mode)
		{
			return states.Exists(o => o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer));
		}

		void Dequeue(int i)
		{
			queue.RemoveAt(i);
			queueModes.RemoveAt(i);
		}
	}
}
