// Stand-in for Unity's UI Graphic: colour, material and the CanvasRenderer alpha (nothing is drawn); CrossFadeAlpha tweens that alpha over frames.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(CanvasRenderer))]
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		private static readonly List<Graphic> fading = new List<Graphic>();

		private Color m_Color = Color.white;
		private Material m_Material;
		private bool m_RaycastTarget = true;

		private float fadeFrom;
		private float fadeTo;
		private float fadeDuration;
		private float fadeElapsed;
		private bool fadeIgnoreTimeScale;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public CanvasRenderer canvasRenderer
		{
			get
			{
				var renderer = GetComponent<CanvasRenderer>();
				return renderer != null ? renderer : gameObject.AddComponent<CanvasRenderer>();
			}
		}

		public RectTransform rectTransform
		{
			get
			{
				var rt = transform as RectTransform;
				return rt != null ? rt : gameObject.AddComponent<RectTransform>();
			}
		}

		public virtual void SetNativeSize()
		{
		}

		// As in Unity: a fade on an inactive object, or one of no length, lands at once; a new fade replaces the running one.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			var renderer = canvasRenderer;
			fading.Remove(this);
			if (duration <= 0f || !gameObject.activeInHierarchy)
			{
				renderer.SetAlpha(alpha);
				return;
			}
			fadeFrom = renderer.GetAlpha();
			fadeTo = alpha;
			fadeDuration = duration;
			fadeElapsed = 0f;
			fadeIgnoreTimeScale = ignoreTimeScale;
			fading.Add(this);
			EngineLoop.Frame -= StepFades;
			EngineLoop.Frame += StepFades;
		}

		internal static void StopFades()
		{
			fading.Clear();
			EngineLoop.Frame -= StepFades;
		}

		private static void StepFades()
		{
			foreach (var g in fading.ToArray())
			{
				// A fade stops with its object, as Unity's tween coroutine does.
				if (g == null || !g.gameObject.activeInHierarchy)
				{
					fading.Remove(g);
					continue;
				}
				g.fadeElapsed += g.fadeIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				var t = Mathf.Clamp01(g.fadeElapsed / g.fadeDuration);
				g.canvasRenderer.SetAlpha(Mathf.Lerp(g.fadeFrom, g.fadeTo, t));
				if (t >= 1f)
				{
					fading.Remove(g);
				}
			}
			if (fading.Count == 0)
			{
				EngineLoop.Frame -= StepFades;
			}
		}
	}
}
