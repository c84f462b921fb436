// Stand-in for the engine's base object (UnityEngine.Object): names, Unity's "fake null" for
// destroyed objects and deferred Destroy.
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			return other == null ? destroyed : (object)o != null && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Destroy runs at the end of the current (or next) frame.
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.QueueDestroy(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
