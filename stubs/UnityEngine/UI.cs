// Stand-in for the engine's UI widgets (not the engine itself): only what the game's scripts call.
// Nothing is drawn; the host finds the widgets in the hierarchy and works them.
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on;

		// Setting a new value fires onValueChanged.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f;
		public float maxValue = 1f;
		private float current;

		// Clamped to minValue..maxValue; a new value fires onValueChanged.
		public float value
		{
			get => current;
			set
			{
				float clamped = Mathf.Clamp(value, minValue, maxValue);
				if (current == clamped)
				{
					return;
				}
				current = clamped;
				onValueChanged.Invoke(clamped);
			}
		}
	}

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}
}
