// Stand-in for the engine's player loop (stand-in only API: Engine.Frame/NextFrame/Unload), plus
// Time and Debug. Script methods are found by name through reflection, whatever their visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animator> animators = new List<Animator>();
		static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Action> nextFrame = new List<Action>();

		class InvokeTimer
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float rate;
		}

		// One frame, in Unity's order. Input set by the host applies to this frame only.
		public static void Frame()
		{
			Time.Advance();
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			RunStarts();
			// FixedUpdate runs exactly once per frame while timeScale is not zero, whatever
			// fixedDeltaTime is. Unity runs it zero or more times per frame, as many fixed steps
			// as the elapsed time covers.
			if (Time.timeScale != 0f)
			{
				Broadcast("FixedUpdate");
			}
			RunStarts();
			Broadcast("Update");
			foreach (Action action in actions)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			ResumeCoroutines(false);
			foreach (Animator animator in animators.ToArray())
			{
				if (!animator.FireEndEvent())
				{
					animators.Remove(animator);
				}
			}
			Broadcast("LateUpdate");
			ResumeCoroutines(true);
			RunInvokes();
			Object[] doomed = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			foreach (Object o in doomed)
			{
				DestroyNow(o);
			}
			Input.Clear();
		}

		// Runs action during the next Frame() (the service stand-ins answer this way).
		public static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		// Destroys every object now and clears all engine state but PlayerPrefs and sceneLoaded.
		public static void Unload()
		{
			foreach (GameObject root in roots.ToArray())
			{
				DestroyNow(root);
			}
			roots.Clear();
			behaviours.Clear();
			animators.Clear();
			pendingStarts.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			nextFrame.Clear();
			Input.Clear();
			Physics.SetHit(null);
			EventSystems.EventSystem.current = null;
			Time.Reset();
			Application.isQuitting = false;
			Resources.Clear();
		}

		// Brings one script in line with its object's activation: Awake once when first active,
		// OnEnable/OnDisable on changes, coroutines stopped when the object goes inactive.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.destroyed)
			{
				return;
			}
			if (!b.awoken && !b.dying && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool active = !b.dying && b.gameObject.activeInHierarchy;
			if (active && b.enabled && !b.live)
			{
				b.live = true;
				if (!b.started)
				{
					pendingStarts.Add(b);
				}
				Call(b, "OnEnable");
			}
			else if (!(active && b.enabled) && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
			if (!active)
			{
				StopCoroutines(b, co => true);
			}
		}

		// Refreshes an object and its children in hierarchy order (depth-first).
		internal static void RefreshTree(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
			{
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour b)
					{
						Refresh(b);
					}
					else if (!active)
					{
						c.Deactivated();
					}
				}
			}
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(list, go);
			return list;
		}

		static void AddTree(List<GameObject> list, GameObject go)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
			{
				AddTree(list, child.gameObject);
			}
		}

		internal static List<GameObject> Hierarchy()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots)
			{
				AddTree(list, root);
			}
			return list;
		}

		static void RunStarts()
		{
			MonoBehaviour[] waiting = pendingStarts.ToArray();
			pendingStarts.Clear();
			foreach (MonoBehaviour b in waiting)
			{
				if (b.live && !b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		// Only scripts live and started when the pass begins take part; one enabled during the
		// pass waits for the next frame, one disabled or destroyed before its turn is skipped.
		static void Broadcast(string methodName)
		{
			List<MonoBehaviour> taking = behaviours.FindAll(b => b.live && b.started && !b.destroyed);
			foreach (MonoBehaviour b in taking)
			{
				if (b.live && !b.destroyed)
				{
					Call(b, methodName);
				}
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (!pendingDestroys.Contains(o))
			{
				pendingDestroys.Add(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			if (o is GameObject go)
			{
				// OnDisable for the whole tree first, then OnDestroy for what had woken up.
				List<GameObject> tree = Subtree(go);
				List<MonoBehaviour> scripts = new List<MonoBehaviour>();
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour b)
						{
							b.dying = true;
							Refresh(b);
							scripts.Add(b);
						}
						else
						{
							c.Deactivated();
						}
					}
				}
				foreach (MonoBehaviour b in scripts)
				{
					if (b.awoken && !b.destroyed)
					{
						Call(b, "OnDestroy");
					}
				}
				Transform parent = go.transform.parent;
				if ((object)parent != null)
				{
					parent.children.Remove(go.transform);
				}
				else
				{
					roots.Remove(go);
				}
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components)
					{
						Forget(c);
					}
				}
			}
			else if (o is Component c)
			{
				if (c is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
					return;
				}
				if (c is MonoBehaviour b)
				{
					b.dying = true;
					Refresh(b);
					if (b.awoken)
					{
						Call(b, "OnDestroy");
					}
				}
				c.gameObject.components.Remove(c);
				Forget(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				pendingStarts.Remove(b);
				StopCoroutines(b, co => true);
				CancelInvokes(b, null);
			}
			else if (c is Animator a)
			{
				animators.Remove(a);
			}
		}

		// Coroutines: the first step runs at once, the rest after Update (or at the end of frame).
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, methodName);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.Wait(co.routine.Current);
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				bool ready;
				try
				{
					ready = co.Ready(endOfFrame);
				}
				catch (Exception e)
				{
					Report(e);
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (ready)
				{
					Step(co);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == (object)owner && match(co))
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		// Invoke timers run on scaled time (they wait while timeScale is 0).
		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			invokes.Add(new InvokeTimer { owner = owner, methodName = methodName, due = Time.timePrecise + time, rate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(t => t.owner == (object)owner && (methodName == null || t.methodName == methodName));
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer timer in invokes.ToArray())
			{
				if (!invokes.Contains(timer) || Time.timePrecise < timer.due - 1e-6)
				{
					continue;
				}
				if (timer.rate > 0f)
				{
					timer.due += timer.rate;
				}
				else
				{
					invokes.Remove(timer);
				}
				MethodInfo m = FindMethod(timer.owner.GetType(), timer.methodName, 0);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + timer.owner.GetType().Name + "." + timer.methodName + " couldn't be called.");
				}
				else
				{
					Call(timer.owner, m, null);
				}
			}
		}

		// A script method by name and parameter count, any visibility, declared on the script's
		// own classes (not on MonoBehaviour and the engine classes below it).
		internal static MethodInfo FindMethod(Type type, string methodName, int parameterCount)
		{
			var key = (type, methodName, parameterCount);
			if (methods.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour b, string methodName)
		{
			MethodInfo m = FindMethod(b.GetType(), methodName, 0);
			if (m != null)
			{
				Call(b, m, null);
			}
		}

		// Calls a script method; its exception is printed and the caller goes on, as in Unity.
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void Report(Exception e)
		{
			Console.Out.WriteLine("[exception] " + e);
		}
	}

	public static class Time
	{
		const double FrameTime = 1.0 / 30.0;
		internal static double timePrecise;
		internal static double realtimePrecise;

		public static float time
		{
			get { return (float)timePrecise; }
		}

		public static float deltaTime { get; private set; }

		/// <summary>
		/// This always equals deltaTime here; Unity gives a smoothed value.
		/// </summary>
		public static float smoothDeltaTime
		{
			get { return deltaTime; }
		}

		public static float unscaledTime
		{
			get { return (float)realtimePrecise; }
		}

		/// <summary>
		/// This advances by exactly 1/30 s per Frame() call, not by wall-clock time as in Unity, so
		/// it always equals unscaledTime.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return (float)realtimePrecise; }
		}

		public static int frameCount { get; private set; }

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Advance()
		{
			frameCount++;
			// Each frame lasts exactly 1/30 s scaled by timeScale, for example about 0.0333 at 1
			// and 0.0167 at 0.5. deltaTime keeps this value during FixedUpdate too, where Unity
			// returns fixedDeltaTime.
			deltaTime = (float)(FrameTime * timeScale);
			timePrecise += FrameTime * timeScale;
			realtimePrecise += FrameTime;
		}

		internal static void Reset()
		{
			frameCount = 0;
			deltaTime = 0f;
			timePrecise = 0;
			realtimePrecise = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine("[log] " + Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("[warning] " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("[error] " + Text(message));
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
