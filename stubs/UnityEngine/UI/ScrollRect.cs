// Stand-in for Unity's UI ScrollRect: a drag moves the content on the allowed axes, and after it the content glides on and slows, as Unity's inertia does (no clamping to the view).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private const float DecelerationRate = 0.135f;

		private static readonly List<ScrollRect> moving = new List<ScrollRect>();

		private RectTransform m_Content;
		private bool m_Horizontal = true;
		private bool m_Vertical = true;
		private Scrollbar m_HorizontalScrollbar;
		private Scrollbar m_VerticalScrollbar;
		private Vector2 m_Velocity;
		private bool m_Dragging;

		protected ScrollRect()
		{
		}

		// Unset, a blank child "Content", as Unity's default scroll view has.
		public RectTransform content
		{
			get
			{
				if (m_Content == null)
				{
					var go = new GameObject("Content");
					go.transform.SetParent(transform, false);
					m_Content = go.AddComponent<RectTransform>();
				}
				return m_Content;
			}
			set { m_Content = value; }
		}

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical
		{
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public Scrollbar horizontalScrollbar
		{
			get { return m_HorizontalScrollbar; }
			set { m_HorizontalScrollbar = value; }
		}

		public Scrollbar verticalScrollbar
		{
			get { return m_VerticalScrollbar; }
			set { m_VerticalScrollbar = value; }
		}

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set
			{
				m_Velocity = value;
				Glide();
			}
		}

		public virtual void StopMovement()
		{
			m_Velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			// Unity also ignores drags by any button but the left; this stub takes every button.
			if (!IsActive())
			{
				return;
			}
			m_Velocity = Vector2.zero;
			m_Dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || !IsActive())
			{
				return;
			}
			var delta = new Vector2(m_Horizontal ? eventData.delta.x : 0f, m_Vertical ? eventData.delta.y : 0f);
			content.anchoredPosition = content.anchoredPosition + delta;
			var dt = Time.unscaledDeltaTime;
			m_Velocity = dt > 0f ? delta / dt : Vector2.zero;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			m_Dragging = false;
			Glide();
		}

		private void Glide()
		{
			if (!moving.Contains(this))
			{
				moving.Add(this);
			}
			EngineLoop.Frame -= StepGlides;
			EngineLoop.Frame += StepGlides;
		}

		internal static void StopGlides()
		{
			moving.Clear();
			EngineLoop.Frame -= StepGlides;
		}

		private static void StepGlides()
		{
			foreach (var s in moving.ToArray())
			{
				if (s == null || s.m_Velocity == Vector2.zero)
				{
					moving.Remove(s);
					continue;
				}
				if (s.m_Dragging || !s.IsActive())
				{
					continue;
				}
				var dt = Time.unscaledDeltaTime;
				s.m_Velocity = s.m_Velocity * Mathf.Pow(DecelerationRate, dt);
				// Unity zeroes each axis under 1 separately; here both stop together once the
				// whole speed is under 1.
				if (s.m_Velocity.sqrMagnitude < 1f)
				{
					s.m_Velocity = Vector2.zero;
				}
				s.content.anchoredPosition = s.content.anchoredPosition + s.m_Velocity * dt;
			}
			if (moving.Count == 0)
			{
				EngineLoop.Frame -= StepGlides;
			}
		}
	}
}
