/*
 * Ties the visibility of the settings panel to this page: Init shows the SettingsManager object
 * and Finish hides it. The only button goes back to the main page.
 */
using System;
using Warlord.UserInterface;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	public class SettingsButtonSelection : IButtonSelection
	{
		public SettingsButtonSelection()
		{
		}
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, Action<IButtonSelection> onNextSelection)
		{
			buttonFactory.CreateButton("Back", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Main));
			});
		}
		public void Finish()
		{
			MainMenuManager.Instance.SettingsManager.gameObject.SetActive(false);
		}
		public void Init()
		{
			MainMenuManager.Instance.SettingsManager.gameObject.SetActive(true);
		}
	}
}
