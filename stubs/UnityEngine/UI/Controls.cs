// Stands in for Unity's UnityEngine.UI controls (Selectable, Button, Toggle, Slider, Dropdown):
// they keep their state and fire their events as Unity's do. Clicks come from the host or a test
// calling OnPointerClick, as Unity's event system would. Not a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		/// <summary>Interactable itself and not under a CanvasGroup that forbids interaction.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && g.isActiveAndEnabled)
				{
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) break;
				}
			}
			return true;
		}
		protected bool Clickable(PointerEventData e) => e.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable();
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
		public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable(eventData)) m_OnClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn
		{
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (Clickable(eventData)) isOn = !isOn; }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		/// <summary>
		/// Unity's Slider fires onValueChanged when a new minValue or maxValue clamps the value.
		/// This stub clamps silently: with value 0.8, setting maxValue to 0.5 moves value to 0.5
		/// with no event.
		/// </summary>
		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, false); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, false); } }
		/// <summary>Clamped to [minValue, maxValue]; onValueChanged fires only when it changes.</summary>
		public virtual float value { get => m_Value; set => Set(value, true); }
		void Set(float input, bool notify)
		{
			var v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value == v) return;
			m_Value = v;
			if (notify) m_OnValueChanged.Invoke(v);
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField] string m_Text;
			[SerializeField] Sprite m_Image;
			public OptionData() { }
			public OptionData(string text) { m_Text = text; }
			public OptionData(string text, Sprite image) { m_Text = text; m_Image = image; }
			public string text { get => m_Text; set => m_Text = value; }
			public Sprite image { get => m_Image; set => m_Image = value; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
		public List<OptionData> options { get => m_Options; set => m_Options = value; }
		public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		/// <summary>Clamped to the options; onValueChanged fires only when it changes.</summary>
		public int value { get => m_Value; set => Set(value, true); }
		void Set(int input, bool notify)
		{
			var v = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
			if (v == m_Value) return;
			m_Value = v;
			if (notify) m_OnValueChanged.Invoke(v);
		}
		public void ClearOptions() { m_Options.Clear(); m_Value = 0; }
		public void AddOptions(List<string> texts) => m_Options.AddRange(texts.Select(t => new OptionData(t)));
		public void AddOptions(List<OptionData> data) => m_Options.AddRange(data);
	}
}
