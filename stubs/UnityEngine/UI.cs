// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and the EventSystem:
// components that hold what they would show; a click is a call of Button.onClick.Invoke().
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Outline : Behaviour
	{
		public Color effectColor = Color.black;
		public Vector2 effectDistance = new Vector2(1, -1);
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		public List<OptionData> options = new List<OptionData>();
		public int value;
		/// <summary>The caption: the text of the chosen option.</summary>
		public string captionText { get; private set; } = string.Empty;
		public void RefreshShownValue() { captionText = value >= 0 && value < options.Count ? options[value].text : string.Empty; }
	}

	public class InputField : Selectable
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// Only stores the object, unlike Unity, which also sends deselect and select events to the
		/// old and new selections.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}
