// Stand-in for the engine's UI (UnityEngine.UI) and events (UnityEngine.Events): nothing is
// drawn; texts, images, buttons, sliders, toggles and input fields keep their values, and a
// slider or toggle raises onValueChanged only when its value really changes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// A listener's exception is printed and the other listeners still run, as a click in Unity.
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				try
				{
					call();
				}
				catch (Exception e)
				{
					Engine.Report(e);
				}
			}
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
			{
				try
				{
					call(arg0);
				}
				catch (Exception e)
				{
					Engine.Report(e);
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		// Nothing to redraw.
		public void SetAllDirty()
		{
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		Image assignedImage;

		public bool interactable { get; set; } = true;
		public Transition transition { get; set; } = Transition.ColorTint;

		// The Image on the same object unless one was assigned.
		public Image image
		{
			get { return assignedImage != null ? assignedImage : GetComponent<Image>(); }
			set { assignedImage = value; }
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		float current;
		float min;
		float max = 1f;
		bool whole;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		// Clamped to [minValue, maxValue] (rounded with wholeNumbers); a change raises onValueChanged.
		public float value
		{
			get { return current; }
			set
			{
				float next = Mathf.Clamp(value, min, max);
				if (whole)
				{
					next = (float)Math.Round(next);
				}
				if (next != current)
				{
					current = next;
					onValueChanged.Invoke(current);
				}
			}
		}

		public float minValue
		{
			get { return min; }
			set
			{
				min = value;
				this.value = current;
			}
		}

		public float maxValue
		{
			get { return max; }
			set
			{
				max = value;
				this.value = current;
			}
		}

		public bool wholeNumbers
		{
			get { return whole; }
			set
			{
				whole = value;
				this.value = current;
			}
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool on;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on != value)
				{
					on = value;
					onValueChanged.Invoke(on);
				}
			}
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
		public bool readOnly { get; set; }
	}
}
