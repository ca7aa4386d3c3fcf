// Stand-in for the Unity engine (the host, not rebuilt): audio sources and clips. The host's
// speaker is a printed line per sound started.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>Host: a clip of the given name and length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool muted;
		public bool loop;
		public float volume = 1;
		float time;

		/// <summary>Unmuting a playing source makes it heard, so it prints then.</summary>
		public bool mute
		{
			get { return muted; }
			set
			{
				if (muted && !value && isPlaying)
					PlayerLoop.Log("sound: " + clip.name + " (" + gameObject.name + ")");
				muted = value;
			}
		}

		/// <summary>True from Play until the clip's length has passed (for ever with loop).</summary>
		public bool isPlaying { get; private set; }

		/// <summary>Starts the clip from its beginning; prints it unless muted.</summary>
		public void Play()
		{
			if (clip == null)
				return;
			time = 0;
			isPlaying = true;
			if (!muted)
				PlayerLoop.Log("sound: " + clip.name + " (" + gameObject.name + ")");
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>Core, each frame: advances the playing clip.</summary>
		internal void Tick(float dt)
		{
			if (!isPlaying)
				return;
			time += dt;
			if (clip == null || !loop && time >= clip.length)
				isPlaying = false;
		}
	}
}
