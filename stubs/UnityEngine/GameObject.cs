// Stand-in for the engine's GameObject: name, tag, layer, components, activation (which drives
// Awake/OnEnable/OnDisable through Engine) and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.owner = this;
			components.Add(t);
			Engine.roots.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return active && !destroyed && ((object)parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			Engine.RefreshTree(this);
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				Engine.behaviours.Add(b);
				Engine.Refresh(b);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		// Depth-first from this object; inactive objects only with includeInactive, as in Unity.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; (object)t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy)
				{
					T found = t.gameObject.GetComponent<T>();
					if (found != null)
					{
						return found;
					}
				}
			}
			return default(T);
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T typed)
				{
					found.Add(typed);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found, includeInactive);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		// Active objects only, in hierarchy order.
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined simply finds nothing here, while Unity throws a
			// UnityException for it.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Hierarchy())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		// Calls methodName on every script of this object that has it (with value when the method
		// takes one argument). Inactive objects receive nothing; exceptions are printed.
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			// Nothing reports a missing receiver here. Unity's default
			// SendMessageOptions.RequireReceiver logs an error when no script on the object has
			// the method.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed)
				{
					int wanted = value == null ? 0 : 1;
					MethodInfo m = Engine.FindMethod(b.GetType(), methodName, wanted) ?? Engine.FindMethod(b.GetType(), methodName, 1 - wanted);
					if (m != null)
					{
						Engine.Call(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
					}
				}
			}
		}
	}
}
