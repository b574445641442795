/*
 * Shows six save slots and reports the chosen slot file name back to the caller. Activate hides
 * the panel on a null callback; otherwise it raises InputManager's UI flag, clears earlier
 * children, loads the existing saves and keeps those whose path contains "slot". For each slot
 * number 1 to 6 it fills a button with the matching save's details and screenshot or an "empty
 * slot" label, and every button answers with "slot_N.dat" whether or not a file exists.
 */
using System;
using System.IO;
using System.Linq;
using Warlord.Control;
using Warlord.Extensions;
using Warlord.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.UserInterface.Panels
{
    public class SaveGamePanel : MonoBehaviour
    {
        public GameObject EntryPrefab;

        private void Awake()
        {
            EntryPrefab.SetActive(false);
        }
        
        public void Activate(Action<string> onRespond)
        {
            if(onRespond == null)
            {
                gameObject.SetActive(false);
                InputManager.Instance.UiIsActive = false;
                return;
            }
            gameObject.SetActive(true);
            InputManager.Instance.UiIsActive = true;

            gameObject.DestroyAllChildren(EntryPrefab.transform);

            var totalDatas = GameFileIo.LoadSavefiles();
            // Re-keyed by file path so each slot can be found by its path; the values are the save
            // records.
            var slots = totalDatas.Keys.Where(k => totalDatas[k].Contains("slot")).ToDictionary(k => totalDatas[k], k=>k);
            // Always six entries, numbered 1 to 6 for display and file names.
            for (var i=0; i < 6;++i)
            {
                var entry = Instantiate(EntryPrefab);
                entry.transform.SetParent(transform);
                entry.GetComponent<RectTransform>().localScale = Vector3.one;
                entry.SetActive(true);

                if (i == 0 && InputManager.Instance.isGamepadControl)
                {
                    EventSystem.current.SetSelectedGameObject(entry);
                }

                // Matches by the digit in the file name, not in the folder's path.
                var wrapper = slots.Where(d => Path.GetFileName(d.Key).Contains((i + 1).ToString())).Select(d => d.Value).SingleOrDefault();
                // Null means no save's file name holds this slot's digit, so the entry is shown as
                // empty.
                if (wrapper != null)
                {
                    entry.transform.Find("Description").GetComponent<TextMeshProUGUI>().text = Path.GetFileNameWithoutExtension(totalDatas[wrapper]) + " " + wrapper.DateTime.ToString();
                    entry.transform.Find("NumDay").GetComponent<TextMeshProUGUI>().text = "Day " + wrapper.NumDay;
                    entry.transform.Find("LevelName").GetComponent<TextMeshProUGUI>().text = wrapper.LevelName;

                    if (wrapper.Screenshot != null)
                    {
                        // Starting size only; LoadImage replaces it with the decoded image's size.
                        var screenshotTexture2D = new Texture2D(384, 216);
                        screenshotTexture2D.LoadImage(wrapper.Screenshot);
                        screenshotTexture2D.Apply();

                        Sprite screenshotSprite;
                        {
                            var rect = new Rect(0, 0, screenshotTexture2D.width, screenshotTexture2D.height);
                            screenshotSprite = Sprite.Create(screenshotTexture2D, rect, new Vector2(0.5f, 0.5f), 100);
                        }
                        entry.GetComponent<Image>().sprite = screenshotSprite;
                    }
                }
                else
                {
                    entry.transform.Find("Description").GetComponent<TextMeshProUGUI>().text = "empty slot " + (i+1);
                    entry.transform.Find("NumDay").GetComponent<TextMeshProUGUI>().text = string.Empty;
                    entry.transform.Find("LevelName").GetComponent<TextMeshProUGUI>().text = string.Empty;
                }

                // The name is built from the slot number, e.g. i = 2 gives "slot_3.dat", so an
                // empty slot still yields a file name to save into.
                var filename = "slot_" + (i+1) +".dat";
                entry.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        onRespond(filename);
                        InputManager.Instance.UiIsActive = false;
                        gameObject.SetActive(false);
                    });
            }
        }
    }
}
