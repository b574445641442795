/*
 * Lists saved games to load and reports the picked file name to the caller. Activate hides the
 * panel when given no callback; otherwise it raises InputManager's UI flag, clears earlier
 * children and adds one button per save whose path contains "autosave" or "slot". Clicking a
 * button calls the callback with the bare file name, then clears the flag and hides the panel.
 */
using System.IO;
using System.Linq;
using Warlord.Control;
using Warlord.Extensions;
using Warlord.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.UserInterface.Panels
{
    public class LoadGamePanel : MonoBehaviour
    {
        public GameObject EntryPrefab;

        private void Awake()
        {
            // The template stays hidden; only the clones made in Activate are switched on.
            EntryPrefab.SetActive(false);
        }

        public void Activate(System.Action<string> onRespond)
        {
            if (onRespond == null)
            {
                gameObject.SetActive(false);
                InputManager.Instance.UiIsActive = false;
                return;
            }
            gameObject.SetActive(true);
            InputManager.Instance.UiIsActive = true;

            gameObject.DestroyAllChildren(EntryPrefab.transform);

            var totalDatas = GameFileIo.LoadSavefiles();
            // Keys are the save records and values their file paths; only paths containing
            // "autosave" or "slot" are listed, in the dictionary's enumeration order.
            var saves = totalDatas.Keys.Where(k => totalDatas[k].Contains("autosave") || totalDatas[k].Contains("slot")).ToList();
            foreach (var totalData in saves)
            {
                var entry = Instantiate(EntryPrefab);
                entry.transform.SetParent(transform);
                // SetParent keeps world scale by default, so local scale is reset to one here.
                entry.GetComponent<RectTransform>().localScale = Vector3.one;
                entry.SetActive(true);

                // The first listed save is selected for the gamepad.
                if (totalData == saves.First() && InputManager.Instance.isGamepadControl)
                {
                    EventSystem.current.SetSelectedGameObject(entry);
                }
				
                entry.transform.Find("Description").GetComponent<TextMeshProUGUI>().text =  Path.GetFileNameWithoutExtension(totalDatas[totalData]) + " " + totalData.DateTime.ToString();
                entry.transform.Find("NumDay").GetComponent<TextMeshProUGUI>().text = "Day " + totalData.NumDay;
                entry.transform.Find("LevelName").GetComponent<TextMeshProUGUI>().text = totalData.LevelName;

                if (totalData.Screenshot != null)
                {
                    // LoadImage resizes the texture to the decoded image, so 384 by 216 is only
                    // the starting size.
                    var screenshotTexture2D = new Texture2D(384, 216);
                    screenshotTexture2D.LoadImage(totalData.Screenshot);
                    screenshotTexture2D.Apply();

                    Sprite screenshotSprite;
                    {
                        var rect = new Rect(0, 0, screenshotTexture2D.width, screenshotTexture2D.height);
                        screenshotSprite = Sprite.Create(screenshotTexture2D, rect, new Vector2(0.5f, 0.5f), 100);
                    }
                    entry.GetComponent<UnityEngine.UI.Image>().sprite = screenshotSprite;
                }

                // Captured per entry so each button's callback gets its own file name, without the
                // folder part.
                var filename = Path.GetFileName(totalDatas[totalData]);
                entry.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(
                    () =>
                    {
                        onRespond(filename);
                        InputManager.Instance.UiIsActive = false;
                        gameObject.SetActive(false);
                    });
            }
        }
    }
}
