/*
 * Builds the main menu's buttons through the given factory. Each button either passes the next
 * menu page to onNextSelection, or passes null and then loads a level directly. Continue appears
 * only when at least one save file is found, and it loads the path of the first entry in that
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.UserInterface;
using Warlord.Utils;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	public class MainButtonSelection : IButtonSelection
	{
		public MainButtonSelection()
		{
		}
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, System.Action<IButtonSelection> onNextSelection)
		{
			// Read once when the buttons are built, so Continue uses the saves that existed at
			// that moment.
			Dictionary<GameFileIo.TotalData, string> saves = GameFileIo.LoadSavefiles();
			if (saves.Any())
			{
				buttonFactory.CreateButton("Continue", delegate()
				{
					onNextSelection(null);
					MainMenuManager.Instance.LoadLevel(saves.First().Value);
				});
			}
			buttonFactory.CreateButton("New Game", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.MapSize));
			});
			buttonFactory.CreateButton("Load Game", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Load));
			});
			buttonFactory.CreateButton("Tutorial", delegate()
			{
				onNextSelection(null);
				// Single throws unless exactly one level path contains "TUTORIAL".
				MainMenuManager.Instance.LoadLevel(GameFileIo.GetLevelPaths().Where(p => p.Contains("TUTORIAL")).Single());
			});
			buttonFactory.CreateButton("Settings", delegate()
			{
				onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Settings));
			});
			buttonFactory.CreateButton("Exit Game", delegate()
			{
				UnityEngine.Application.Quit();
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
