/*
 * Plays the hover sound through CallbackManager when the pointer enters this object's Button, but
 * only while that button is interactable; leaving it does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Warlord;

namespace Assets.Scripts.UserInterface
{
	class PlaySoundOnPointerEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		Button button;

		void Start()
		{
			button = gameObject.GetComponent<Button>();
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (button.interactable){
				CallbackManager.Instance.PlaySound("action button hover");}
		}

		public void OnPointerExit(PointerEventData eventData)
		{
		}
	}
}
