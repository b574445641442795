/*
 * Lists either save files or playable maps as buttons, depending on the MapType given at
 * construction. Hovering over a button shows that entry's screenshot in the shared preview image,
 * and moving off it hides the image. Clicking a button passes null to onNextSelection and loads
 * the chosen path. Finish hides the preview, so the preview does not outlive the page.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Warlord.UserInterface;
using Warlord.Utils;
using UnityEventTriggerType = UnityEngine.EventSystems.EventTriggerType;
using UnityEventTrigger = UnityEngine.EventSystems.EventTrigger;

namespace Assets.Scripts.UserInterface.MainMenu.Selection
{
	public class MapsButtonSelection : IButtonSelection
	{
		/// <summary>
		/// Shared by every hover handler on this page; each hover replaces its sprite.
		/// </summary>
		private Image mapPreviewImage;
		private MapType mapType;
		public MapsButtonSelection(Image mapPreviewImage, MapType mapType, MapDifficulty mapDifficulty)
		{
			this.mapPreviewImage = mapPreviewImage;
			this.mapType = mapType;
		}
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, System.Action<IButtonSelection> onNextSelection)
		{
			// Autosave and Slot list save files; every other type takes the map branch.
			if (mapType == MapType.Autosave || mapType == MapType.Slot)
			{
				string typename = mapType == MapType.Autosave ? "autosave" : "slot";
				Dictionary<GameFileIo.TotalData, string> files = GetFiles();
				// Matches the lowercase word anywhere in the full path, so a path such as
				// ".../slot3.sav" counts as a slot save.
				Dictionary<GameFileIo.TotalData, string> savesOfType = files.Where(d => d.Value.Contains(typename)).ToDictionary(d => d.Key, d => d.Value);
				foreach (KeyValuePair<GameFileIo.TotalData, string> kvp in savesOfType)
				{
					// Copied into locals so each button's handlers keep their own map and path.
					GameFileIo.TotalData map = kvp.Key;
					string path = kvp.Value;
					Button button = buttonFactory.CreateButton(Path.GetFileNameWithoutExtension(path), delegate()
					{
						onNextSelection.Invoke(null);
						MainMenuManager.Instance.LoadLevel(path);
					});
					// The button prefab must carry an EventTrigger component, or adding the
					// entries below throws a NullReferenceException.
					UnityEventTrigger et = button.GetComponent<UnityEventTrigger>();
					UnityEventTrigger.Entry entryEnter = new UnityEventTrigger.Entry();
					entryEnter.eventID = UnityEventTriggerType.PointerEnter;
					entryEnter.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						// Uses the screenshot already held in the loaded save data, so hovering
						// reads no file.
						this.UpdateMapImage(map.Screenshot);
					});
					et.triggers.Add(entryEnter);
					UnityEventTrigger.Entry entryExit = new UnityEventTrigger.Entry();
					entryExit.eventID = UnityEventTriggerType.PointerExit;
					entryExit.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						this.mapPreviewImage.gameObject.SetActive(false);
					});
					et.triggers.Add(entryExit);
				}
				// Back from a save list returns to the Load page, not to the size page.
				buttonFactory.CreateButton("Back", delegate()
				{
					onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Load));
				});
			}
			else
			{
				foreach (string path in this.GetMapsByMapSize())
				{
					string mapName = Path.GetFileNameWithoutExtension(path);
					Button button = buttonFactory.CreateButton(mapName, delegate()
					{
						onNextSelection.Invoke(null);
						MainMenuManager.Instance.LoadLevel(path);
					});
					UnityEventTrigger et = button.GetComponent<UnityEventTrigger>();
					UnityEventTrigger.Entry entryEnter = new UnityEventTrigger.Entry();
					entryEnter.eventID = UnityEventTriggerType.PointerEnter;
					entryEnter.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						// Loads the whole level file again on every pointer enter, just to get its
						// screenshot.
						this.UpdateMapImage(GameFileIo.LoadLevel(path).Screenshot);
					});
					et.triggers.Add(entryEnter);
					UnityEventTrigger.Entry entryExit = new UnityEventTrigger.Entry();
					entryExit.eventID = UnityEventTriggerType.PointerExit;
					entryExit.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						this.mapPreviewImage.gameObject.SetActive(false);
					});
					et.triggers.Add(entryExit);
				}
				buttonFactory.CreateButton("Back", delegate()
				{
					onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.MapSize));
				});
			}
		}
		/// <summary>
		/// Sorts the non-tutorial level paths by file name: "Thunderstorm" is large, and "Balanced
		/// War", "Central Island" and "Turn Around" are medium. Every other map is small, so "Turn
		/// Around.lvl" is medium and an unlisted "Islands.lvl" is small. Tutorial, Autosave and
		/// Slot reach the throw at the end.
		/// </summary>
		private List<string> GetMapsByMapSize()
		{
			List<string> maps = GameFileIo.GetLevelPaths().Where(p => !p.Contains("TUTORIAL")).ToList();
			List<string> large = maps.Where(p => new string[]
			{
				"Thunderstorm"
			}.Contains(Path.GetFileNameWithoutExtension(p))).ToList();
			List<string> medium = maps.Where(p => new string[]
			{
				"Balanced War",
				"Central Island",
				"Turn Around"
			}.Contains(Path.GetFileNameWithoutExtension(p))).ToList();
			// Small is whatever is left, so a new map counts as small until its name is added to
			// one of the lists above.
			List<string> small = maps.Where(p => !large.Contains(p) && !medium.Contains(p)).ToList();
			if (mapType == MapType.Small)
			{
				return small;
			}
			if (mapType == MapType.Medium)
			{
				return medium;
			}
			if (mapType != MapType.Large)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			return large;
		}
		private Dictionary<GameFileIo.TotalData, string> GetFiles()
		{
			Dictionary<GameFileIo.TotalData, string> saves = GameFileIo.LoadSavefiles();
			return saves;
		}
		/// <summary>
		/// Texture2D.LoadImage resizes the texture to the decoded image, so 384x216 is only a
		/// starting size. The sprite covers the whole texture with a centred pivot. Each call
		/// creates a new texture and a new sprite.
		/// </summary>
		private void UpdateMapImage(byte[] image)
		{
			this.mapPreviewImage.gameObject.SetActive(true);
			Texture2D tex = new Texture2D(384, 216);
			tex.LoadImage(image);
			tex.Apply();
			Rect rect = new Rect(0f, 0f, tex.width, tex.height);
			Sprite sprite = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f), 100f);
			this.mapPreviewImage.sprite = sprite;
		}
		public void Finish()
		{
			this.mapPreviewImage.gameObject.SetActive(false);
		}
		public void Init()
		{
		}
		/// <summary>
		/// Accepted by the constructor alongside the map type.
		/// </summary>
		public enum MapDifficulty
		{
			Unset,
			Easy,
			Medium,
			Hard
		}
		/// <summary>
		/// Selects the branch in CreateButtons and the size list in GetMapsByMapSize.
		/// </summary>
		public enum MapType
		{
			Tutorial,
			Small,
			Medium,
			Large,
			Autosave,
			Slot
		}
	}
}
