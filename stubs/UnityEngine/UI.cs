// Stand-in for Unity's UnityEngine API (the engine cannot be had here): UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// In this stub `Invoke` on `UnityEvent&lt;T0&gt;` is internal, while Unity makes it public.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();

		internal void invoke(Action<Delegate> call)
		{
			foreach (Delegate d in listeners.ToArray())
			{
				try { call(d); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() => invoke(d => ((UnityAction)d)());
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		internal void Invoke(T0 arg0) => invoke(d => ((UnityAction<T0>)d)(arg0));
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem active;
		public GameObject currentSelectedGameObject { get; private set; }

		public static EventSystem current
		{
			get
			{
				if (active != null && active.isActiveAndEnabled) return active;
				foreach (EventSystem e in Object.FindObjectsOfType(typeof(EventSystem))) if (e.enabled) return active = e;
				// With no enabled EventSystem, this stub creates one on a new GameObject; in
				// Unity, `current` stays null instead.
				return active = new GameObject("EventSystem").AddComponent<EventSystem>();
			}
		}

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		/// <summary>
		/// This stub leaves the list untouched, unlike Unity, which fills it with hits from all
		/// raycasters.
		/// </summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
	}

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn = true;

		public bool isOn
		{
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}

	}
}
