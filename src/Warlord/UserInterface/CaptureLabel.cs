using System;
using TMPro;
using UnityEngine;

namespace Warlord.UserInterface
{
    /// <summary>
    /// Screen-space label over a building that counts its capture resistance, in tens, from one
    /// value to another.
    /// </summary>
    public class CaptureLabel : MonoBehaviour
    {
        private const float StepTime = 0.1f;
        private const int FullResistance = 20;

        private TextMeshProUGUI uiText;
        private Transform transformToTrack;
        private RectTransform canvasRectTransform;
        private Action<Transform> onRemove;
        private int current;
        private int target;
        private float time;

        public static CaptureLabel Create(Transform parent, CaptureLabel captureLabelPrefab, Transform transformToTrack)
        {
            CaptureLabel captureLabel = Instantiate(captureLabelPrefab);
            captureLabel.transform.SetParent(parent);

            // Assumes the parent sits directly under the canvas, like UnitLabel.
            captureLabel.canvasRectTransform = parent.parent.GetComponent<RectTransform>();
            captureLabel.transformToTrack = transformToTrack;
            captureLabel.uiText = captureLabel.GetComponentInChildren<TextMeshProUGUI>();

            captureLabel.gameObject.SetActive(true);

            return captureLabel;
        }

        /// <summary>
        /// Once the count reaches 0 (captured) or 20 (reset), the label hands its tracked
        /// transform to onRemove.
        /// </summary>
        public void UpdateLabel(int from, int to, Action<Transform> onRemove)
        {
            this.onRemove = onRemove;
            current = from;
            target = to;
            time = 0f;
            uiText.text = from.ToString();
        }

        void Update()
        {
            if (transformToTrack == null)
            {
                // Destroy itself in its manager.
                onRemove(transformToTrack);
                return;
            }

            Vector3 position = Camera.main.WorldToScreenPoint(transformToTrack.position);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x - canvasRectTransform.sizeDelta.x / 2f, position.y - canvasRectTransform.sizeDelta.y / 2f);

            if (current != target)
            {
                time += Time.deltaTime;
                if (time >= StepTime)
                {
                    time = 0f;
                    current += Math.Sign(target - current);
                    uiText.text = current.ToString();
                }
            }
            else if (target == 0 || target == FullResistance)
            {
                onRemove(transformToTrack);
            }
        }
    }
}
