// Stand-in for the engine's Java bridge (AndroidJavaObject/AndroidJavaClass/AndroidJNI): a device
// that prints each call it receives as "[android] ..." and answers plain values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = className;
			Print("new " + className + "(" + Join(args) + ")");
		}

		// A class, or an object the device handed back: nothing is printed for it.
		private protected AndroidJavaObject(string description, bool quiet)
		{
			this.description = description;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(description + "." + methodName + "(" + Join(args) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Print(description + "." + methodName + "(" + Join(args) + ")");
			return Answer<T>(description + "." + methodName + "()");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Call<T>(methodName, args);
		}

		// A string field answers its own name (e.g. "android.content.Intent.ACTION_SEND").
		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>(description + "." + fieldName);
		}

		static T Answer<T>(string what)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)what;
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(what, true);
			}
			// Any other return type gives its default (0, false, null) here, whereas the engine
			// returns the Java method's actual result.
			return default(T);
		}

		internal static void Print(string call)
		{
			Console.Out.WriteLine("[android] " + call);
		}

		static string Join(object[] args)
		{
			return args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			return description;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name)
		{
			AndroidJavaObject.Print("FindClass(" + name + ")");
			// Returns IntPtr.Zero without looking anything up, unlike the engine, which returns a
			// JNI class reference.
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			AndroidJavaObject.Print("GetStaticFieldID(" + name + ", " + sig + ")");
			return IntPtr.Zero;
		}

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
		{
			AndroidJavaObject.Print("GetStaticIntField()");
			return 0;
		}
	}
}
