using System;
using Assets.Scripts.UserInterface.MainMenu.Selection;
using UnityEngine.UI;

namespace Assets.Scripts.UserInterface.MainMenu
{
	/// <summary>
	/// Makes the main menu's button pages; only the map pages get the preview image.
	/// </summary>
	public class ButtonSelectionFactory
	{
		private Image mapPreviewImage;

		public ButtonSelectionFactory(Image mapPreviewImage)
		{
			this.mapPreviewImage = mapPreviewImage;
		}
		public IButtonSelection GetButtonSelection(ButtonSelectionType buttonSelectionType)
		{
			switch (buttonSelectionType)
			{
				case ButtonSelectionType.Main:
					return new MainButtonSelection();
				case ButtonSelectionType.MapSize:
					return new MapSizeButtonSelection();
				case ButtonSelectionType.Load:
					return new LoadButtonSelection();
				case ButtonSelectionType.Settings:
					return new SettingsButtonSelection();
				default:
					// A value outside the four page types throws.
					throw new ArgumentOutOfRangeException();
			}
		}
		public IButtonSelection GetMapsButtonSelection(MapsButtonSelection.MapType mapType, MapsButtonSelection.MapDifficulty mapDifficulty)
		{
			return new MapsButtonSelection(mapPreviewImage, mapType, mapDifficulty);
		}
		public enum ButtonSelectionType
		{
			Main,
			MapSize,
			Load,
			Settings
		}
	}
}
