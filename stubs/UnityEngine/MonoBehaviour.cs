// Stand-in for the Unity engine (the host, not rebuilt): scripts, with Invoke and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, Time.time + time); }

		/// <summary>Runs the routine to its first yield now, then on once a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (c.Step()) PlayerLoop.AddCoroutine(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		/// <summary>Advances to the next yield; false once the routine has ended. A yielded WWW is
		/// waited for first, as frames here take no real time.</summary>
		internal bool Step()
		{
			WWW w = routine.Current as WWW;
			if (w != null) w.Wait();
			return routine.MoveNext();
		}
	}
}
