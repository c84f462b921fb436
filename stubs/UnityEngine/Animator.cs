// Stand-in for the engine's Animator: Play/CrossFade record the state. A state may have an end
// event (Animator.AddEndEvent, stand-in only): one frame after the state starts, its method is
// sent to the Animator's object, as the animation's own event would be.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, string> endEvents = new Dictionary<string, string>();
		string pendingEvent;
		int eventFrame;

		public string currentState { get; private set; }

		public void AddEndEvent(string state, string methodName)
		{
			endEvents[state] = methodName;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Enter(stateName);
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
		{
			Enter(stateName);
		}

		// A new state replaces the one whose end event was still pending.
		void Enter(string state)
		{
			currentState = state;
			if (!endEvents.TryGetValue(state, out pendingEvent))
			{
				pendingEvent = null;
				return;
			}
			eventFrame = Time.frameCount + 1;
			if (!Engine.animators.Contains(this))
			{
				Engine.animators.Add(this);
			}
		}

		// Called by Engine each frame; false once nothing is pending. The event is lost when the
		// animator is disabled or inactive by then, as its animation would not have run.
		internal bool FireEndEvent()
		{
			if (pendingEvent == null || destroyed)
			{
				return false;
			}
			if (Time.frameCount < eventFrame)
			{
				return true;
			}
			string methodName = pendingEvent;
			pendingEvent = null;
			if (isActiveAndEnabled)
			{
				gameObject.SendMessage(methodName);
			}
			return pendingEvent != null;
		}
	}
}
