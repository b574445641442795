/*
 * A screen-space label that follows a world transform. Create clones the prefab under the parent
 * and reads the canvas RectTransform from the parent's parent. It then sets the text, offset and
 * colour and turns the label on. Every frame, Update moves the label over the tracked position.
 * Once the tracked transform is gone, it asks for the energy label to be removed.
 */
using TMPro;
using UnityEngine;

namespace Warlord.UserInterface
{
    public class UnitLabel : MonoBehaviour
    {
        private TextMeshProUGUI uiText;
        private Transform transformToTrack;
        private RectTransform canvasRectTransform;
        private Vector3 shift;

        public static UnitLabel Create(Transform parent, UnitLabel unitEnergyLabelPrefab, Transform transformToTrack, string text, Vector3 shift, Color color)
        {
            UnitLabel energyLabel = Instantiate(unitEnergyLabelPrefab);
            energyLabel.transform.SetParent(parent);

            // The parent must sit directly under the canvas, because its size is used in Update to
            // centre the coordinates.
            energyLabel.canvasRectTransform = parent.parent.GetComponent<RectTransform>();
            energyLabel.transformToTrack = transformToTrack;

            energyLabel.uiText = energyLabel.GetComponentInChildren<TextMeshProUGUI>();
            energyLabel.UpdateText(text);

            energyLabel.shift = shift;

            energyLabel.gameObject.SetActive(true);

            energyLabel.SetColor(color);

            return energyLabel;
        }

        public void UpdateText(string text)
        {
            this.uiText.text = text;
        }

        public void SetColor(Color color)
        {
            this.uiText.color = color;
        }

        void Update()
        {
            if (transformToTrack != null)
            {
                Vector3 position = Camera.main.WorldToScreenPoint(this.transformToTrack.position + this.shift);
                // Screen coordinates start at the bottom-left corner. Taking away half the canvas
                // size measures them from the canvas centre instead. For example, on a 1920×1080
                // canvas the screen point (960, 540) becomes (0, 0).
                this.GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x - this.canvasRectTransform.sizeDelta.x / 2f, position.y - this.canvasRectTransform.sizeDelta.y / 2f);
            }
            else
            {
                // Destroy itself in its manager.
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(this.transformToTrack, 0f);
            }
        }
    }
}
