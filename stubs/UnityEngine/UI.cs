// Stand-in for Unity's uGUI and event system (Unity is not on these machines): the UI parts the scripts read and the drag events the host sends.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Slider : MonoBehaviour
	{
		public float minValue, maxValue = 1;
		float current;

		public float value {
			get => current;
			set => current = Mathf.Clamp (value, minValue, maxValue);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { Drag, EndDrag }

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public class EventTrigger : MonoBehaviour
	{
		public List<Entry> triggers = new List<Entry> ();

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent ();
		}

		public class TriggerEvent
		{
			readonly List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>> ();

			public void AddListener (Action<BaseEventData> call) => listeners.Add (call);

			public void Invoke (BaseEventData data)
			{
				foreach (Action<BaseEventData> listener in listeners)
					listener (data);
			}
		}
	}
}
