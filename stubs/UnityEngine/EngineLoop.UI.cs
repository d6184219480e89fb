// Host side of Unity's UI event system (no Unity name): touches on a given object, sent to the handler interfaces the way Unity's input module sends them.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		private static GameObject uiPressed;
		private static GameObject uiDragged;
		private static bool uiDragging;
		private static bool uiEligibleForClick;
		private static PointerEventData uiPointer;

		// A press and release on go without moving, at the centre of the screen; true when a click reached a handler.
		public static bool Tap(GameObject go)
		{
			return Tap(go, new Vector2(Screen.width / 2f, Screen.height / 2f));
		}

		public static bool Tap(GameObject go, Vector2 position)
		{
			PointerDown(go, position);
			return PointerUp(go, position);
		}

		// The press goes to the nearest object from go up its parents with a down handler (else a click handler); it returns that object.
		public static GameObject PointerDown(GameObject go, Vector2 position)
		{
			uiPointer = new PointerEventData { position = position, pressPosition = position, delta = Vector2.zero };
			uiPressed = null;
			uiDragged = null;
			uiDragging = false;
			uiEligibleForClick = true;
			if (go == null || !go.activeInHierarchy)
			{
				return null;
			}
			uiPressed = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(uiPointer));
			if (uiPressed == null)
			{
				uiPressed = HandlerObject<IPointerClickHandler>(go);
			}
			uiDragged = HandlerObject<IDragHandler>(go);
			return uiPressed;
		}

		// The release over go: up to the pressed object, a click when go leads to the same click handler, and the end of a drag; true when a click went out.
		public static bool PointerUp(GameObject go, Vector2 position)
		{
			if (uiPointer == null)
			{
				return false;
			}
			var data = uiPointer;
			data.delta = position - data.position;
			data.position = position;
			var clicked = false;
			if (uiPressed != null)
			{
				Execute<IPointerUpHandler>(uiPressed, h => h.OnPointerUp(data));
				if (uiEligibleForClick && go != null && uiPressed == HandlerObject<IPointerClickHandler>(go))
				{
					clicked = Execute<IPointerClickHandler>(uiPressed, h => h.OnPointerClick(data));
				}
			}
			if (uiDragged != null && uiDragging)
			{
				Execute<IEndDragHandler>(uiDragged, h => h.OnEndDrag(data));
			}
			uiPointer = null;
			uiPressed = null;
			uiDragged = null;
			uiDragging = false;
			return clicked;
		}

		// Moves a pressed pointer to position: the drag begins on the first move, then each move is an OnDrag.
		public static void PointerMove(Vector2 position)
		{
			if (uiPointer == null)
			{
				return;
			}
			var data = uiPointer;
			data.delta = position - data.position;
			data.position = position;
			if (uiDragged == null)
			{
				return;
			}
			if (!uiDragging)
			{
				Execute<IBeginDragHandler>(uiDragged, h => h.OnBeginDrag(data));
				uiDragging = true;
			}
			if (uiPressed != uiDragged)
			{
				if (uiPressed != null)
				{
					Execute<IPointerUpHandler>(uiPressed, h => h.OnPointerUp(data));
				}
				uiEligibleForClick = false;
				uiPressed = null;
			}
			Execute<IDragHandler>(uiDragged, h => h.OnDrag(data));
		}

		// A whole drag on go from one point to another in steps, a frame apart, released over go.
		public static void Drag(GameObject go, Vector2 from, Vector2 to, int steps = 5)
		{
			PointerDown(go, from);
			steps = Math.Max(1, steps);
			for (var i = 1; i <= steps; i++)
			{
				RunFrames(1);
				PointerMove(from + (to - from) * ((float)i / steps));
			}
			PointerUp(go, to);
		}

		// Typing into the InputField on go (or below it) and ending the edit: its text is set, then onEndEdit runs.
		public static bool EnterText(GameObject go, string text)
		{
			var field = go == null ? null : go.GetComponentInChildren<InputField>();
			if (field == null || !field.IsActive() || !field.IsInteractable())
			{
				return false;
			}
			field.text = text;
			field.onEndEdit.Invoke(field.text);
			return true;
		}

		static partial void ResetUI()
		{
			uiPointer = null;
			uiPressed = null;
			uiDragged = null;
			uiDragging = false;
			Graphic.StopFades();
			ScrollRect.StopGlides();
		}

		// The nearest object from go up its parents that has an active handler of T.
		private static GameObject HandlerObject<T>(GameObject go) where T : class, IEventSystemHandler
		{
			for (var t = go == null ? null : go.transform; t != null; t = t.parent)
			{
				if (Handlers<T>(t.gameObject).Length > 0)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			var target = HandlerObject<T>(go);
			if (target != null)
			{
				Execute(target, call);
			}
			return target;
		}

		// As Unity's ExecuteEvents: every active handler on the object, an exception logged and the rest still called.
		private static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			var handlers = Handlers<T>(go);
			foreach (var h in handlers)
			{
				try
				{
					call(h);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Length > 0;
		}

		private static T[] Handlers<T>(GameObject go) where T : class, IEventSystemHandler
		{
			if (go == null || !go.activeInHierarchy)
			{
				return new T[0];
			}
			return Array.FindAll(go.GetComponents<T>(), h =>
			{
				var b = h as Behaviour;
				return b == null || b.isActiveAndEnabled;
			});
		}
	}
}
