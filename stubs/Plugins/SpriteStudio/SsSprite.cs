// Stand-in for SpriteStudio 4's SsSprite player: no drawing; frames advance with unscaled time, Speed and FPS between StartFrame and EndFrame, with play counts, frame events and finish callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SsSprite : MonoBehaviour
{
	public delegate void AnimationCallback(SsSprite sprite);

	class FrameEvent
	{
		public int Frame;
		public Action Callback;
	}

	public AnimationCallback AnimationFinished;
	public bool PlayAtStart = true;
	public float Speed = 1f;

	[SerializeField] SsAnimation _animation;
	[SerializeField] int _playCount = 1;
	float _animFrame, _startFrame, _endFrame;
	bool _playing, _finished, _hideOnFinished, _fromInclusive = true;
	int _playedCount, _jumps;
	float _alpha = 1f, _fadeFrom, _fadeTo, _fadeTime, _fadeElapsed = -1f;
	readonly List<FrameEvent> _events = new List<FrameEvent>();
	readonly Dictionary<int, SsPart> _parts = new Dictionary<int, SsPart>();
	readonly Dictionary<string, SsPart> _namedParts = new Dictionary<string, SsPart>();
	readonly Dictionary<object, Texture> _imageTextures = new Dictionary<object, Texture>();

	public SsAnimation Animation
	{
		get { return _animation; }
		set
		{
			_animation = value;
			_startFrame = 0;
			_endFrame = value != null ? value.EndFrame : 0;
			_playedCount = 0;
			AnimFrame = 0;
		}
	}

	public float AnimFrame
	{
		get { return _animFrame; }
		set
		{
			_animFrame = Mathf.Max(0f, value);
			_fromInclusive = true;
			_jumps++;
		}
	}

	public float StartFrame { get { return _startFrame; } set { _startFrame = value; } }
	public float EndFrame { get { return _endFrame; } set { _endFrame = value; } }

	/// <summary>0 plays endlessly; setting it starts the count again.</summary>
	public int PlayCount
	{
		get { return _playCount; }
		set { _playCount = value; _playedCount = 0; }
	}

	public float Alpha { get { return _alpha; } }

	void Start()
	{
		if (_animation != null && _endFrame == 0) _endFrame = _animation.EndFrame;
		if (PlayAtStart && !_playing && !_finished) Play();
	}

	public void Play()
	{
		if (_finished)
		{
			_finished = false;
			_playedCount = 0;
			if (_animFrame >= _endFrame) AnimFrame = _startFrame;
		}
		_playing = true;
	}

	public void Pause()
	{
		_playing = false;
	}

	public bool IsPlaying()
	{
		return _playing;
	}

	public bool IsLastFrame()
	{
		return _animFrame >= _endFrame;
	}

	public void SimpleReplay()
	{
		gameObject.SetActive(true);
		AnimFrame = 0;
		Play();
	}

	/// <summary>Replays with the renderer hidden for the first frame, then calls onPlay.</summary>
	public void Replay(Action onPlay)
	{
		SimpleReplay();
		ToggleMeshRenderer(false);
		StartCoroutine(showNextFrame(onPlay));
	}

	IEnumerator showNextFrame(Action onPlay)
	{
		yield return null;
		ToggleMeshRenderer(true);
		if (onPlay != null) onPlay();
	}

	public void SetHideOnFinished()
	{
		_hideOnFinished = true;
	}

	public void AddFrameEvent(int frame, Action callback)
	{
		_events.Add(new FrameEvent { Frame = frame, Callback = callback });
	}

	public void ClearFrameEvents()
	{
		_events.Clear();
	}

	public SsPart GetPart(int index)
	{
		SsPart part;
		if (!_parts.TryGetValue(index, out part)) _parts[index] = part = new SsPart(index, null);
		return part;
	}

	public SsPart GetPart(string name)
	{
		SsPart part;
		if (!_namedParts.TryGetValue(name, out part)) _namedParts[name] = part = new SsPart(-1, name);
		return part;
	}

	public void SetTextureAtIndex(int index, Texture texture, bool isSetSlotToAnimatorManager = true)
	{
		GetPart(index).Texture = texture;
	}

	public Texture GetTextureAtIndex(int index)
	{
		return GetPart(index).Texture;
	}

	public void SetTextureAtName(string partName, Texture texture)
	{
		GetPart(partName).Texture = texture;
	}

	/// <summary>Sets the texture of one source image; the key is the caller's (image, material) index pair.</summary>
	public void SetTextureOfImage(object imageIndices, Texture texture)
	{
		_imageTextures[imageIndices] = texture;
	}

	public void ChangePictArea(int index, int left, int top, int width, int height)
	{
		GetPart(index).PictArea = new Rect(left, top, width, height);
	}

	public void ToggleMeshRenderer(bool on)
	{
		var meshRenderer = GetComponent<MeshRenderer>();
		if (meshRenderer != null) meshRenderer.enabled = on;
	}

	public void SetAlpha(float alpha)
	{
		_alpha = alpha;
		_fadeElapsed = -1f;
	}

	/// <summary>Fades the alpha to `to` over `time` seconds, from `from` (or from the current alpha when negative).</summary>
	public void Fade(float time, float to, float from = -1f)
	{
		_fadeFrom = from < 0f ? _alpha : from;
		_fadeTo = to;
		_fadeTime = time;
		_fadeElapsed = 0f;
		_alpha = _fadeFrom;
	}

	void Update()
	{
		var dt = Time.unscaledDeltaTime;
		if (_fadeElapsed >= 0f)
		{
			_fadeElapsed += dt;
			var t = _fadeTime > 0f ? Mathf.Clamp01(_fadeElapsed / _fadeTime) : 1f;
			_alpha = _fadeFrom + (_fadeTo - _fadeFrom) * t;
			if (t >= 1f) _fadeElapsed = -1f;
		}
		if (!_playing) return;
		if (_animation == null)
		{
			// No animation data ships: a sprite without one plays as an animation of no length, its events at once.
			if (_playCount > 0 && fireEvents(0f, float.MaxValue, true)) finish();
			return;
		}

		var from = _animFrame;
		var to = from + dt * Speed * _animation.FPS;
		var inclusive = _fromInclusive;
		_fromInclusive = false;
		if (to < _endFrame)
		{
			_animFrame = to;
			fireEvents(from, to, inclusive);
			return;
		}
		_animFrame = _endFrame;
		if (!fireEvents(from, _endFrame, inclusive)) return;
		if (_playCount > 0 && ++_playedCount >= _playCount)
		{
			finish();
			return;
		}
		var length = _endFrame - _startFrame;
		_animFrame = _startFrame + (length > 0f ? (to - _endFrame) % length : 0f);
		fireEvents(_startFrame, _animFrame, true);
	}

	void finish()
	{
		_playing = false;
		_finished = true;
		if (AnimationFinished != null) AnimationFinished(this);
		if (_hideOnFinished && !_playing) gameObject.SetActive(false);
	}

	// Calls the events whose frame the playhead passed; false when a callback moved the playhead or paused it.
	bool fireEvents(float from, float to, bool inclusive)
	{
		if (_events.Count == 0) return true;
		var due = _events.Where(e => (inclusive ? e.Frame >= from : e.Frame > from) && e.Frame <= to)
			.OrderBy(e => e.Frame).ToList();
		var jumps = _jumps;
		var paused = false;
		foreach (var e in due)
		{
			if (_jumps != jumps || (paused && e.Frame > _animFrame)) return false;
			if (!_events.Contains(e)) continue;
			e.Callback();
			if (!_playing && !paused && _jumps == jumps)
			{
				paused = true;
				_animFrame = e.Frame;
			}
		}
		return !paused && _jumps == jumps;
	}
}
