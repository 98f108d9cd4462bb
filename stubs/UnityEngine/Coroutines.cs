// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds, WaitForSecondsRealtime, CustomYieldInstruction.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitObj;
		internal double waitTime = -1;
		internal bool realtime;
		internal int waitFrame;
	}

	// Waits in scaled time (Time.time), so it never ends while Time.timeScale is 0.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Unity derives this from CustomYieldInstruction; here it is a plain YieldInstruction.
	/// </summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	// A coroutine that yields one waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
}
