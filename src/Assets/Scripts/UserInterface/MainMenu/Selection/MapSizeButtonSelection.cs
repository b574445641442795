/*
 * Offers one button per map size, and each opens a maps page for that size with difficulty Unset.
 * A Back button returns to the main page. Init and Finish do nothing, so this page keeps no state
 * of its own.
 */
using System;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	public class MapSizeButtonSelection : IButtonSelection
	{
		public MapSizeButtonSelection()
		{
		}
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, Action<IButtonSelection> onNextSelection)
		{
			buttonFactory.CreateButton("Small Size Maps", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetMapsButtonSelection(MapsButtonSelection.MapType.Small, MapsButtonSelection.MapDifficulty.Unset));
			});
			buttonFactory.CreateButton("Medium Size Maps", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetMapsButtonSelection(MapsButtonSelection.MapType.Medium, MapsButtonSelection.MapDifficulty.Unset));
			});
			buttonFactory.CreateButton("Large Size Maps", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetMapsButtonSelection(MapsButtonSelection.MapType.Large, MapsButtonSelection.MapDifficulty.Unset));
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
