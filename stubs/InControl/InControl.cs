// Stand-in for the outside gamepad library InControl (not the library itself): only what the
// game's scripts call. The host sets the device's state.
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		public static InputDevice ActiveDevice { get; set; } = new InputDevice();

		// Host.Frame calls this at the end of each frame: a press counts for one frame.
		public static void EndFrame() => ActiveDevice.Action1.WasPressed = false;
	}

	public class InputDevice
	{
		public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl();
		public InputControl Action1 { get; } = new InputControl();
	}

	public class InputControl
	{
		public bool IsPressed { get; set; }
		public bool WasPressed { get; set; }
	}

	public class TwoAxisInputControl
	{
		public float X { get; set; }
		public float Y { get; set; }

		public Vector2 Value => new Vector2(X, Y);

		public static implicit operator Vector2(TwoAxisInputControl control) => control.Value;
	}
}
