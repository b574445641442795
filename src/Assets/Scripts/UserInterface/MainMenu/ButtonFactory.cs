using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UserInterface.MainMenu
{
	/// <summary>
	/// Creates the menu buttons from a prefab that carries an EventTrigger and a child "Text".
	/// </summary>
	public class ButtonFactory
	{
		private Button buttonPrefab;
		private Transform buttonContainer;

		public ButtonFactory(Button buttonPrefab, Transform buttonContainer)
		{
			this.buttonPrefab = buttonPrefab;
			this.buttonContainer = buttonContainer;
		}
		public Button CreateButton(string text, Action onClick)
		{
			Button button = UnityEngine.Object.Instantiate(buttonPrefab);
			button.transform.SetParent(buttonContainer);
			button.gameObject.SetActive(true);
			button.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = text;
			button.onClick.AddListener(() => onClick());
			return button;
		}
	}
}
