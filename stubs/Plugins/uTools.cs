// Stand-in for uTools (uGUI tween components): linear tweens advanced each Update, once / loop / ping-pong, onFinished.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
	public enum PlayDirection { Reverse = -1, Toggle = 0, Forward = 1 }

	public enum LoopStyle { Once, Loop, PingPong }

	public abstract class uTweener : MonoBehaviour
	{
		public LoopStyle loopStyle = LoopStyle.Once;
		public float delay;
		public float duration = 1f;
		public bool ignoreTimeScale = true;
		public UnityEvent onFinished = new UnityEvent();

		float factor;
		float delayLeft;
		int direction = 1;
		Action onFinishedOnce;

		// Tween position 0..1 at the start of play; 1 when playing in reverse.
		public void Play(PlayDirection dir)
		{
			if (dir == PlayDirection.Toggle) direction = -direction;
			else direction = (int)dir;
			delayLeft = delay;
			enabled = true;
		}

		public void PlayForward() { Play(PlayDirection.Forward); }

		public void PlayReverse() { Play(PlayDirection.Reverse); }

		public void ResetToBeginning()
		{
			factor = direction > 0 ? 0f : 1f;
			Sample(factor, false);
		}

		public void Replay()
		{
			direction = 1;
			ResetToBeginning();
			Play(PlayDirection.Forward);
		}

		// Runs from `from` to `to` over the duration.
		public void FadeIn()
		{
			Replay();
		}

		// Runs back from `to` to `from`, then calls onDone once.
		public void FadeOut(Action onDone)
		{
			direction = -1;
			ResetToBeginning();
			onFinishedOnce = onDone;
			Play(PlayDirection.Reverse);
		}

		protected virtual void Update()
		{
			var dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			if (delayLeft > 0f) {
				delayLeft -= dt;
				if (delayLeft > 0f) return;
				dt = -delayLeft;
			}
			factor += direction * (duration > 0f ? dt / duration : 1f);
			var finished = false;
			if (factor > 1f || factor < 0f) {
				if (loopStyle == LoopStyle.Loop) factor = direction > 0 ? factor - 1f : factor + 1f;
				else if (loopStyle == LoopStyle.PingPong) {
					factor = direction > 0 ? 2f - factor : -factor;
					direction = -direction;
				} else finished = true;
				factor = Mathf.Clamp01(factor);
			}
			Sample(factor, finished);
			if (!finished) return;
			enabled = false;
			onFinished.Invoke();
			var once = onFinishedOnce;
			onFinishedOnce = null;
			if (once != null) once();
		}

		protected abstract void Sample(float factor, bool isFinished);
	}

	public class uTweenAlpha : uTweener
	{
		public float from = 0f;
		public float to = 1f;
		public bool includeChildren;

		protected override void Sample(float factor, bool isFinished)
		{
			var alpha = Mathf.Lerp(from, to, factor);
			var renderers = includeChildren ? GetComponentsInChildren<CanvasRenderer>(true) : GetComponents<CanvasRenderer>();
			foreach (var r in renderers) r.SetAlpha(alpha);
		}
	}

	public class uTweenScale : uTweener
	{
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.one;

		protected override void Sample(float factor, bool isFinished)
		{
			transform.localScale = Vector3.Lerp(from, to, factor);
		}
	}

	public class uTweenPosition : uTweener
	{
		public Vector3 from;
		public Vector3 to;

		protected override void Sample(float factor, bool isFinished)
		{
			transform.localPosition = Vector3.Lerp(from, to, factor);
		}
	}
}
