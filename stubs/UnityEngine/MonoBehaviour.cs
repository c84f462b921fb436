// Stand-in for the engine's MonoBehaviour: coroutines (by enumerator or by method name), the
// yield instructions the game uses, and Invoke/InvokeRepeating. Engine runs them each frame.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Life-cycle state kept by Engine: Awake done, Start done, OnEnable in force, being destroyed.
		internal bool awoken;
		internal bool started;
		internal bool live;
		internal bool dying;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		// Stops the coroutines that were started under that method name.
		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, co => co.methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, co => co.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, co => co == (object)routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, co => true);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		internal object waitFor;
		internal int yieldFrame;
		internal double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		internal void Wait(object instruction)
		{
			waitFor = instruction;
			yieldFrame = Time.frameCount;
			if (instruction is WaitForSeconds scaled)
			{
				resumeAt = Time.timePrecise + scaled.seconds;
			}
			else if (instruction is WaitForSecondsRealtime real)
			{
				resumeAt = Time.realtimePrecise + real.seconds;
			}
		}

		// Whether the wait is over: end-of-frame waits only in that phase, the others from the
		// frame after the yield on.
		internal bool Ready(bool endOfFrame)
		{
			if (waitFor is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || Time.frameCount <= yieldFrame)
			{
				return false;
			}
			if (waitFor is WaitForSeconds)
			{
				return Time.timePrecise >= resumeAt - 1e-6;
			}
			if (waitFor is WaitForSecondsRealtime)
			{
				return Time.realtimePrecise >= resumeAt - 1e-6;
			}
			if (waitFor is WaitUntil until)
			{
				return until.predicate();
			}
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// In Unity this derives from CustomYieldInstruction and is itself an enumerator; here it
	/// derives from nothing and only Coroutine.Ready's type check gives it meaning.
	/// </summary>
	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	/// <summary>
	/// Unity's WaitUntil also derives from CustomYieldInstruction; here the predicate is only
	/// polled by Coroutine.Ready, from the frame after the yield on.
	/// </summary>
	public sealed class WaitUntil
	{
		internal readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
