// Stand-in for Unity's UI Selectable: interactable state, target graphic and transition settings (states are not drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		private bool m_Interactable = true;
		private Graphic m_TargetGraphic;
		private Transition m_Transition = Transition.ColorTint;
		private SpriteState m_SpriteState;

		protected Selectable()
		{
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// Unset, it is the Graphic on the same object; where there is none, a blank Image is added there, as Unity's default controls have.
		public Graphic targetGraphic
		{
			get
			{
				if (m_TargetGraphic == null)
				{
					m_TargetGraphic = GetComponent<Graphic>();
					if (m_TargetGraphic == null)
					{
						m_TargetGraphic = gameObject.AddComponent<Image>();
					}
				}
				return m_TargetGraphic;
			}
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return targetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		public Transition transition
		{
			get { return m_Transition; }
			set { m_Transition = value; }
		}

		public SpriteState spriteState
		{
			get { return m_SpriteState; }
			set { m_SpriteState = value; }
		}

		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		// In Unity these change the drawn state only.
		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}
}
