// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events; not Unity's code): the components the game's
// scripts set, and the button event a host invokes to tap a button.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
		internal UnityEvent Copy() { UnityEvent e = (UnityEvent)MemberwiseClone(); e.listeners = new List<UnityAction>(listeners); return e; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public void SetNativeSize() { }
	}

	public class Slider : Behaviour
	{
		float current;
		public float maxValue = 1f;
		/// <summary>Clamped to [0, maxValue].</summary>
		public float value
		{
			get { return current; }
			set { current = value < 0 ? 0 : (value > maxValue ? maxValue : value); }
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;

		internal override void OnCloned() { onClick = (ButtonClickedEvent)onClick.Copy(); }
	}
}
