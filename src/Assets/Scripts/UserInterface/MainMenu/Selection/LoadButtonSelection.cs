using System;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	/// <summary>
	/// Lets the player choose between the autosaves and the save slots.
	/// </summary>
	public class LoadButtonSelection : IButtonSelection
	{
		public LoadButtonSelection()
		{
		}
		/// <summary>
		/// Three buttons: autosaves, save slots, and back to the main page.
		/// </summary>
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, Action<IButtonSelection> onNextSelection)
		{
			buttonFactory.CreateButton("Autosaves", delegate()
			{
				// Saves have no difficulty, so it stays Unset.
				onNextSelection.Invoke(buttonSelectionFactory.GetMapsButtonSelection(MapsButtonSelection.MapType.Autosave, MapsButtonSelection.MapDifficulty.Unset));
			});
			buttonFactory.CreateButton("Slots", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetMapsButtonSelection(MapsButtonSelection.MapType.Slot, MapsButtonSelection.MapDifficulty.Unset));
			});
			buttonFactory.CreateButton("Back", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Main));
			});
		}
		public void Finish()
		{
		}
		public void Init()
		{
		}
	}
}
