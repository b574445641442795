using Assets.Scripts.UserInterface.MainMenu.Selection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Warlord.Extensions;
using Warlord.Stage;

namespace Assets.Scripts.UserInterface.MainMenu
{
	/// <summary>
	/// Shows one button selection at a time in the button container.
	/// </summary>
	public class MainMenuManager : MonoBehaviour
	{
		public static MainMenuManager Instance;

		public SettingsManager SettingsManager;
		public Button ButtonPrefab;
		public Transform ButtonContainer;
		public Image MapPreviewImage;

		private ButtonFactory buttonFactory;
		private ButtonSelectionFactory buttonSelectionFactory;
		private IButtonSelection currentButtonSelection;

		private void Awake()
		{
			Instance = this;
			buttonFactory = new ButtonFactory(ButtonPrefab, ButtonContainer);
			buttonSelectionFactory = new ButtonSelectionFactory(MapPreviewImage);
		}
		private void Start()
		{
			SettingsManager.Initialize();
			OnNextSelection(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Main));
		}
		public void LoadLevel(string path)
		{
			LocalSettings.Instance.LevelPath = path;
			SceneManager.LoadScene("playground");
		}
		/// <summary>
		/// A null selection leaves the menu without buttons.
		/// </summary>
		private void OnNextSelection(IButtonSelection buttonSelection)
		{
			if (currentButtonSelection != null)
			{
				currentButtonSelection.Finish();
			}
			// The prefab is spared in case it lives in the container.
			ButtonContainer.gameObject.DestroyAllChildren(ButtonPrefab.transform);

			currentButtonSelection = buttonSelection;
			if (buttonSelection != null)
			{
				buttonSelection.Init();
				buttonSelection.CreateButtons(buttonFactory, buttonSelectionFactory, OnNextSelection);
			}
		}
	}
}
