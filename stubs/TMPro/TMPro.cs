// Stand-in for the outside library TextMeshPro (not the library itself): only what the game's scripts call.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text = string.Empty;
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TMP_InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public string text = string.Empty;
		public SubmitEvent onEndEdit = new SubmitEvent();
	}
}
