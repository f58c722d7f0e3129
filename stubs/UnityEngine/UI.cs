// Engine stand-in (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): UI components that keep
// what is set on them; events invoke their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { if (call != null) listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public bool IsActive() => isActiveAndEnabled;
	}
	/// <summary>
	/// Built with no arguments here, unlike Unity, whose constructor takes the EventSystem; only
	/// the position is kept.
	/// </summary>
	public class PointerEventData
	{
		public Vector2 position { get; set; }
	}
	// What the scripts implement to hear drags; nothing drags here, so no handler is called.
	public interface IBeginDragHandler { }
	/// <summary>
	/// Empty, unlike Unity's, which declares OnEndDrag; IBeginDragHandler above likewise lacks
	/// Unity's OnBeginDrag.
	/// </summary>
	public interface IEndDragHandler { }
}

namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] internal float m_Alpha = 1f;
		[SerializeField] internal bool m_Interactable = true;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
	}
	// The root of a UI tree (nothing renders here).
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] internal Color m_Color = Color.white;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public RectTransform rectTransform => transform as RectTransform;
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] internal string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] internal Sprite m_Sprite;
		[SerializeField] internal float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] internal Texture m_Texture;
		public Texture texture { get => m_Texture; set => m_Texture = value; }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] internal bool m_Interactable = true;
		[SerializeField] internal Graphic m_TargetGraphic;
		public Image image { get => m_TargetGraphic as Image; set => m_TargetGraphic = value; }
		void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
		// Interactable unless a CanvasGroup on it or above says otherwise.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			// Unlike Unity, a group set to ignore parent groups does not end this walk, so a
			// non-interactable group higher up still blocks.
			for (var t = transform; t != null; t = t.m_Parent)
			{
				var g = t.m_GameObject.GetComponent<CanvasGroup>();
				if (g != null && g.m_Enabled && !g.m_Interactable) return false;
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] internal ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick => m_OnClick;
		// What the event system calls on a tap: nothing happens on an inactive or non-interactable button.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] internal float m_MinValue, m_MaxValue = 1f, m_Value;
		[SerializeField] internal SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged => m_OnValueChanged;
		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
		public float value { get => m_Value; set => Set(value); }
		void Set(float v)
		{
			float c = Mathf.Clamp(v, m_MinValue, m_MaxValue);
			if (c == m_Value) return;
			m_Value = c;
			m_OnValueChanged.Invoke(c);
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] internal string m_Text = "";
		/// <summary>
		/// Stores the text and nothing else; Unity's setter also applies the character limit and
		/// raises onValueChanged.
		/// </summary>
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class ScrollRect : UIBehaviour
	{
		[SerializeField] internal bool m_Inertia = true;
		[SerializeField] internal Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		// The scrolled content (top-left at the view's top-left when its anchored position is zero); when set, the
		// normalized position is where it stands in the part of it that reaches past this (the view's) rect, and moves it.
		[SerializeField] internal RectTransform m_Content;
		public bool inertia { get => m_Inertia; set => m_Inertia = value; }
		public Vector2 normalizedPosition
		{
			get
			{
				if (m_Content == null) return m_NormalizedPosition;
				Vector2 hidden = Hidden(), at = m_Content.anchoredPosition;
				return new Vector2(hidden.x > 0f ? Mathf.Clamp01(-at.x / hidden.x) : m_NormalizedPosition.x,
					hidden.y > 0f ? Mathf.Clamp01(1f - at.y / hidden.y) : m_NormalizedPosition.y);
			}
			set
			{
				m_NormalizedPosition = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
				if (m_Content == null) return;
				Vector2 hidden = Hidden(), at = m_Content.anchoredPosition;
				m_Content.anchoredPosition = new Vector2(hidden.x > 0f ? -m_NormalizedPosition.x * hidden.x : at.x,
					hidden.y > 0f ? (1f - m_NormalizedPosition.y) * hidden.y : at.y);
			}
		}
		public float horizontalNormalizedPosition { get => normalizedPosition.x; set => normalizedPosition = new Vector2(value, normalizedPosition.y); }
		public float verticalNormalizedPosition { get => normalizedPosition.y; set => normalizedPosition = new Vector2(normalizedPosition.x, value); }
		Vector2 Hidden()
		{
			Vector2 view = transform is RectTransform rect ? rect.sizeDelta : Vector2.zero;
			return new Vector2(m_Content.sizeDelta.x - view.x, m_Content.sizeDelta.y - view.y);
		}
	}
}
