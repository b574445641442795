/*
 * Lists AI validations as toggles labelled with their type names and calls back with a validation
 * whenever its toggle turns on. Each request destroys the previous toggles first. Switching the
 * first toggle on fires its listener only if it starts off, which then reports the first
 * validation.
 */
using System.Collections.Generic;
using System.Linq;
using Warlord.AI.Validations;
using Warlord.UserInterface;
using UnityEngine.UI;

namespace Warlord.UserInterface
{
    using UnityEngine;

    public class ChooseAiValidationPanel : MonoBehaviour
	{
	    public Toggle togglePrefab;
		private List<Toggle> toggles;

		void Awake()
		{
		    toggles = new List<Toggle>();
		}

        public void OnChooseAiValidationRequest(List<IAiValidation> validations, System.Action<IAiValidation> callback)
        {
            toggles.ForEach(t => Destroy(t.gameObject));
            toggles.Clear();
            foreach (var validation in validations)
            {
                var toggle = Instantiate(togglePrefab);
                toggle.transform.SetParent(transform);
                toggle.GetComponentInChildren<Text>().text = validation.GetType().Name;
                toggles.Add(toggle);
                toggle.onValueChanged.AddListener(isOn => { if (isOn) callback(validation); });
                toggle.gameObject.SetActive(true);
            }

            if (toggles.Any())
                toggles.First().isOn = true;
        }
    }
}
