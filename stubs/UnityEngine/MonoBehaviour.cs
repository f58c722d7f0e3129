// Engine stand-in (UnityEngine): MonoBehaviour with Invoke and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started, destroyCalled;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, at = Time.timeD + time });
		public void CancelInvoke() => Engine.invokes.RemoveAll(e => e.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(e => e.owner == this && e.method == methodName);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double waitUntil = double.NegativeInfinity;
		internal int resumeFrame;
		internal Coroutine waitFor;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
