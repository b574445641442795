using System;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	/// <summary>
	/// One page of main menu buttons.
	/// </summary>
	public interface IButtonSelection
	{
		/// <summary>
		/// A button's handler passes the page to show next to onNextSelection.
		/// </summary>
		void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, Action<IButtonSelection> onNextSelection);
		void Finish();
		void Init();
	}
}
