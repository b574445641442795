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
	/// <summary>
	/// Lists either save files (Autosave or Slot) or bundled maps of one size, with a preview image
	/// shown while a button is hovered.
	/// </summary>
	public class MapsButtonSelection : IButtonSelection
	{
		private UnityEngine.UI.Image mapPreviewImage;
		private MapsButtonSelection.MapType mapType;
		public MapsButtonSelection(UnityEngine.UI.Image mapPreviewImage, MapsButtonSelection.MapType mapType, MapsButtonSelection.MapDifficulty mapDifficulty)
		{
			this.mapPreviewImage = mapPreviewImage;
			this.mapType = mapType;
		}
		public void CreateButtons(ButtonFactory buttonFactory, ButtonSelectionFactory buttonSelectionFactory, System.Action<IButtonSelection> onNextSelection)
		{
			if (mapType == MapsButtonSelection.MapType.Autosave || mapType == MapsButtonSelection.MapType.Slot)
			{
				// Saves are told apart only by whether their path contains "autosave" or "slot".
				string typename = mapType == MapsButtonSelection.MapType.Autosave ? "autosave" : "slot";
				Dictionary<GameFileIo.TotalData, string> files = GetFiles();
				// A path holding neither word is listed under neither type.
				Dictionary<GameFileIo.TotalData, string> autosaves = System.Linq.Enumerable.ToDictionary(System.Linq.Enumerable.Where(files, (KeyValuePair<GameFileIo.TotalData, string> d) => d.Value.Contains(typename)), (KeyValuePair<GameFileIo.TotalData, string> d) => d.Key, (KeyValuePair<GameFileIo.TotalData, string> d) => d.Value);
				foreach (KeyValuePair<GameFileIo.TotalData, string> kvp in autosaves)
				{
					GameFileIo.TotalData map = kvp.Key;
					string path = kvp.Value;
					// The closure captures the per-iteration locals map and path, so each button
					// loads its own file.
					Button button = buttonFactory.CreateButton(Path.GetFileNameWithoutExtension(path), delegate()
					{
						onNextSelection.Invoke(null);
						MainMenuManager.Instance.LoadLevel(path);
					});
					// Assumes the button prefab already carries an EventTrigger; a prefab without
					// one gives a null here.
					UnityEventTrigger et = button.GetComponent<UnityEventTrigger>();
					UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry();
					entry.eventID = UnityEventTriggerType.PointerEnter;
					entry.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						// Save previews use the screenshot already loaded with the save data.
						this.UpdateMapImage(map.Screenshot);
					});
					et.triggers.Add(entry);
					UnityEngine.EventSystems.EventTrigger.Entry entry2 = new UnityEngine.EventSystems.EventTrigger.Entry();
					entry2.eventID = UnityEventTriggerType.PointerExit;
					entry2.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
					{
						this.mapPreviewImage.gameObject.SetActive(false);
					});
					et.triggers.Add(entry2);
				}
				buttonFactory.CreateButton("Back", delegate()
				{
					onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.Load));
				});
			}
			else
			{
				List<string> maps = this.GetMapsByMapSize();
				using (List<string>.Enumerator enumerator2 = maps.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						string path = enumerator2.Current;
						string mapname = Path.GetFileNameWithoutExtension(path);
						Button button2 = buttonFactory.CreateButton(mapname, delegate()
						{
							onNextSelection.Invoke(null);
							MainMenuManager.Instance.LoadLevel(path);
						});
						UnityEventTrigger et2 = button2.GetComponent<UnityEventTrigger>();
						UnityEngine.EventSystems.EventTrigger.Entry entry3 = new UnityEngine.EventSystems.EventTrigger.Entry();
						entry3.eventID = UnityEventTriggerType.PointerEnter;
						entry3.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
						{
							// Map previews reread the level file on every hover instead of caching
							// its screenshot.
							this.UpdateMapImage(GameFileIo.LoadLevel(path).Screenshot);
						});
						et2.triggers.Add(entry3);
						UnityEngine.EventSystems.EventTrigger.Entry entry4 = new UnityEngine.EventSystems.EventTrigger.Entry();
						entry4.eventID = UnityEventTriggerType.PointerExit;
						entry4.callback.AddListener(delegate(UnityEngine.EventSystems.BaseEventData data)
						{
							this.mapPreviewImage.gameObject.SetActive(false);
						});
						et2.triggers.Add(entry4);
					}
				}
				buttonFactory.CreateButton("Back", delegate()
				{
					// Back returns to the size choice here, but to the Load menu in the save
					// branch.
					onNextSelection.Invoke(buttonSelectionFactory.GetButtonSelection(ButtonSelectionFactory.ButtonSelectionType.MapSize));
				});
			}
		}
		/// <summary>
		/// Large and medium are fixed lists of file names; every other non-tutorial map counts as
		/// small.
		/// </summary>
		private List<string> GetMapsByMapSize()
		{
			List<string> maps = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(GameFileIo.GetLevelPaths(), (string p) => !p.Contains("TUTORIAL")));
			List<string> large = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(maps, (string p) => System.Linq.Enumerable.Contains(new string[]
			{
				"Thunderstorm"
			}, System.IO.Path.GetFileNameWithoutExtension(p))));
			List<string> medium = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(maps, (string p) => System.Linq.Enumerable.Contains(new string[]
			{
				"Balanced War",
				"Central Island",
				"Turn Around"
			}, System.IO.Path.GetFileNameWithoutExtension(p))));
			// A map renamed or newly added lands in small until it is listed above.
			List<string> small = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(maps, (string p) => !large.Contains(p) && !medium.Contains(p)));
			MapsButtonSelection.MapType mapType = this.mapType;
			if (mapType == MapsButtonSelection.MapType.Small)
			{
				return small;
			}
			if (mapType == MapsButtonSelection.MapType.Medium)
			{
				return medium;
			}
			// Tutorial, Autosave and Slot reach this point only by mistake and throw.
			if (mapType != MapsButtonSelection.MapType.Large)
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
		private void UpdateMapImage(byte[] image)
		{
			this.mapPreviewImage.gameObject.SetActive(true);
			// The 384x216 size is replaced by LoadImage, which resizes the texture to the decoded
			// image.
			UnityEngine.Texture2D tex = new UnityEngine.Texture2D(384, 216);
			tex.LoadImage(image);
			tex.Apply();
			// The sprite covers the whole decoded texture with a centered pivot.
			UnityEngine.Rect rec = new UnityEngine.Rect(0f, 0f, (float)tex.width, (float)tex.height);
			UnityEngine.Sprite sprite = UnityEngine.Sprite.Create(tex, rec, new UnityEngine.Vector2(0.5f, 0.5f), 100f);
			this.mapPreviewImage.sprite = sprite;
		}
		/// <summary>
		/// Hides the preview so it does not linger once this menu is left.
		/// </summary>
		public void Finish()
		{
			this.mapPreviewImage.gameObject.SetActive(false);
		}
		public void Init()
		{
		}
		public enum MapDifficulty
		{
			Unset,
			Easy,
			Medium,
			Hard
		}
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
