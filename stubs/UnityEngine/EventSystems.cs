// Stand-in for the engine's UI event system (not the engine itself): only what the game's scripts
// call, plus ExecuteEvents, through which Host.PointerEnter / PointerExit reach the handlers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		// True while the host points at UI.
		public bool IsPointerOverGameObject() => Host.PointerOverUi;

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

		private void OnEnable() => current = this;

		private void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped in this stub; Unity's BaseEventData keeps it.
		/// </summary>
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public enum EventTriggerType
	{
		PointerEnter,
		PointerExit
	}

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerEnter;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void OnPointerEnter(PointerEventData eventData) => Run(EventTriggerType.PointerEnter, eventData);

		public void OnPointerExit(PointerEventData eventData) => Run(EventTriggerType.PointerExit, eventData);

		private void Run(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers.ToArray())
			{
				if (entry.eventID == id)
				{
					entry.callback.Invoke(eventData);
				}
			}
		}
	}

	public static class ExecuteEvents
	{
		// Runs OnPointerEnter of every enabled handler on the object (an EventTrigger runs its
		// PointerEnter entries).
		public static void PointerEnter(GameObject target)
		{
			foreach (IPointerEnterHandler handler in Handlers<IPointerEnterHandler>(target))
			{
				handler.OnPointerEnter(new PointerEventData(EventSystem.current));
			}
		}

		public static void PointerExit(GameObject target)
		{
			foreach (IPointerExitHandler handler in Handlers<IPointerExitHandler>(target))
			{
				handler.OnPointerExit(new PointerEventData(EventSystem.current));
			}
		}

		private static List<T> Handlers<T>(GameObject target)
		{
			List<T> handlers = new List<T>();
			foreach (T handler in target.GetComponents<T>())
			{
				// Only the enabled flag is checked here; Unity also skips handlers whose game
				// object is inactive in the hierarchy.
				if (!(handler is Behaviour behaviour) || behaviour.enabled)
				{
					handlers.Add(handler);
				}
			}
			return handlers;
		}
	}
}
