// Stand-in for Unity's UI Slider: a value from 0 to 1 and onValueChanged when it changes; a press or drag sets it from
// the point along its rect, left to right (the canvas seen through the main camera).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float m_Value;
		private SliderEvent m_OnValueChanged = new SliderEvent();

		protected Slider()
		{
		}

		public virtual float value
		{
			get { return m_Value; }
			set
			{
				var v = Mathf.Clamp01(value);
				if (m_Value == v)
				{
					return;
				}
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			UpdateDrag(eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			UpdateDrag(eventData);
		}

		private void UpdateDrag(PointerEventData eventData)
		{
			var rt = transform as RectTransform;
			if (!IsInteractable() || rt == null || rt.rect.width <= 0f)
			{
				return;
			}
			var local = rt.InverseTransformPoint(Camera.main.ScreenToWorldPoint(eventData.position));
			value = (local.x - rt.rect.xMin) / rt.rect.width;
		}
	}
}
