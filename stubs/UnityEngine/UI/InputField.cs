// Stand-in for Unity's UI InputField (5.3 surface): text kept within characterLimit and lineType, shown on textComponent, onValueChange(d) on each change, onEndEdit when editing ends (EngineLoop.EnterText).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public enum LineType
		{
			SingleLine,
			MultiLineSubmit,
			MultiLineNewline
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string m_Text = string.Empty;
		private int m_CharacterLimit;
		private LineType m_LineType = LineType.SingleLine;
		private Text m_TextComponent;
		private SubmitEvent m_OnEndEdit = new SubmitEvent();
		private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		protected InputField()
		{
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				var v = value ?? string.Empty;
				if (m_LineType == LineType.SingleLine)
				{
					v = v.Replace("\r", string.Empty).Replace("\n", string.Empty);
				}
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
				{
					v = v.Substring(0, m_CharacterLimit);
				}
				if (m_Text == v)
				{
					return;
				}
				m_Text = v;
				textComponent.text = v;
				m_OnValueChanged.Invoke(v);
			}
		}

		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set { m_CharacterLimit = Math.Max(0, value); }
		}

		public LineType lineType
		{
			get { return m_LineType; }
			set { m_LineType = value; }
		}

		// Unset, a blank child "Text", as Unity's default input field has.
		public Text textComponent
		{
			get
			{
				if (m_TextComponent == null)
				{
					var go = new GameObject("Text");
					go.transform.SetParent(transform, false);
					m_TextComponent = go.AddComponent<Text>();
				}
				return m_TextComponent;
			}
			set { m_TextComponent = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		// The name Unity 5.3 still kept for onValueChanged.
		public OnChangeEvent onValueChange
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}
	}
}
