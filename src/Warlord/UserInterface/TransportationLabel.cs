/*
 * Places a label with text and a passenger icon on screen over a tracked world object. Create
 * clones the prefab under the given parent and takes the canvas from that parent's parent; Update
 * then follows the object each frame, and once it is gone hands the label back to CallbackManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Warlord;

namespace Warlord.UserInterface
{
	public class TransportationLabel : MonoBehaviour
	{
		private static Vector3 shift = new Vector3(5f, 0f);

	    private TextMeshProUGUI uiText;
		private Transform transformToTrack;

		public static TransportationLabel Create(Transform parent, TransportationLabel transportationLabelPrefab, Transform transformToTrack, string energyText, Sprite passengerIcon)
	    {
	        var transportationLabel = Instantiate(transportationLabelPrefab);
			transportationLabel.transform.SetParent(parent);
		    transportationLabel.canvasRectTransform = parent.parent.GetComponent<RectTransform>();
			transportationLabel.transformToTrack = transformToTrack;
		    transportationLabel.uiText = transportationLabel.GetComponentInChildren<TextMeshProUGUI>();
			transportationLabel.uiText.text = energyText;
		    transportationLabel.transform.Find("Image").GetComponent<Image>().sprite = passengerIcon;
		    transportationLabel.gameObject.SetActive(true);
            return transportationLabel;
	    }
        
		private RectTransform canvasRectTransform;
        void Update()
	    {
			if (transformToTrack != null)
			{
				var screenPoint = Camera.main.WorldToScreenPoint(this.transformToTrack.position + shift);
				// Screen pixels start at the bottom-left, so half the canvas size is subtracted:
				// point (960, 540) on a 1920 by 1080 canvas becomes (0, 0).
				GetComponent<RectTransform>().anchoredPosition = new Vector2(screenPoint.x - canvasRectTransform.sizeDelta.x/2, screenPoint.y - canvasRectTransform.sizeDelta.y/2);
			}
			else
			{
				CallbackManager.Instance.CreateOrDestroyTransportLabel(transformToTrack, null);
			}
		}
	}
}
