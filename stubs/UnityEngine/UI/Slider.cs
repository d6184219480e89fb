// Stand-in for Unity's UI Slider: a value from 0 to 1 and onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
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
	}
}
