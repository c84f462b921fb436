// Stand-in for the engine's Input: the touches and keys the host sets (Input.SetTouches,
// SetKeyDown, SetKeyUp; stand-in only) hold for the next Engine.Frame() and are cleared after it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static void SetTouches(params Touch[] frameTouches)
		{
			touches = frameTouches ?? new Touch[0];
		}

		public static void SetKeyDown(KeyCode key)
		{
			down.Add(key);
		}

		public static void SetKeyUp(KeyCode key)
		{
			up.Add(key);
		}

		internal static void Clear()
		{
			touches = new Touch[0];
			down.Clear();
			up.Clear();
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touches.Length)
			{
				throw new ArgumentException("Index out of bounds.");
			}
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return down.Contains(Key(name));
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		// Key names as Unity spells them ("space", "escape", ...).
		static KeyCode Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse(name.Replace(" ", ""), true, out key))
			{
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			}
			return key;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>
	/// Only three key codes exist here, while Unity's KeyCode has one for every key, so
	/// GetKeyDown("return") throws here even though Unity accepts it.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32
	}
}
