/*
 * Slides UI objects in from a screen edge. The extension methods start or hide every Tween under a
 * MonoBehaviour. Hide parks an object far away while remembering where it belongs, and StartTween
 * moves it from the chosen edge back to that spot on an ease-out curve, then raises OnFinish and
 * sets DidFinish.
 */
using System.Collections;
using System.Collections.Generic;
using Donuts.Common;
using UnityEngine;

public static class MonoBehaviourExtensionForTween
{
    public static void StartChildTween(this MonoBehaviour self)
    {
        self.GetComponentsInChildren<Tween>().ForEach(t => t.StartTween());
    }

    public static void HideChildTween(this MonoBehaviour self)
    {
        self.GetComponentsInChildren<Tween>().ForEach(t => t.Hide());
    }
}

public class Tween : MonoBehaviour
{
    public enum Direction { Left, Right, Top, Bottom }

    private const float AnimationTime = 0.4f;

    [SerializeField, Header("どこから来るか")]
    private Direction direction;

    public bool DidFinish;

    private readonly Vector2 FarAway = new Vector2(0, 10000);
    private Vector2 startPosition;
    private Vector2? endPosition;
    public event System.Action OnFinish;

    public void Hide()
    {
        endPosition = transform.localPosition;
        transform.localPosition = FarAway;
    }

    public void StartTween()
    {
        // Without a prior Hide, the current position becomes the destination; once set,
        // endPosition is kept for later calls.
        if (!endPosition.HasValue)
        {
            endPosition = transform.localPosition;
        }
        startPosition = endPosition.Value;

        // Only the axis of the chosen direction is replaced, using half the wide resolution: Left
        // sets x to minus half the width, and Top sets y to plus half the height.
        var screen = ScreenManager.WideResolution / 2;
        if (direction == Direction.Left)
        {
            startPosition.x = -screen.x;
        }
        else if (direction == Direction.Right)
        {
            startPosition.x = screen.x;
        }

        if (direction == Direction.Bottom)
        {
            startPosition.y = -screen.y;
        }
        else
        {
            if (direction == Direction.Top)
            {
                startPosition.y = screen.y;
            }
        }

        transform.localPosition = startPosition;
        StartCoroutine(tween());
    }

    private IEnumerator tween()
    {
        for (var t = 0f; t < AnimationTime; t += Time.deltaTime)
        {
            // Progress is 1 minus the squared remaining fraction, which gives an ease-out: at 0.2
            // s of 0.4 s the remaining fraction is 0.5, so the object is 75% of the way there.
            var ratio = 1 - t / AnimationTime;
            transform.localPosition = Vector2.Lerp(startPosition, endPosition.Value, 1 - ratio * ratio);
            yield return null;
        }

        // Snaps exactly to the end, because the loop stops before t reaches AnimationTime.
        transform.localPosition = endPosition.Value;

        if (OnFinish != null)
        {
            OnFinish();
        }
        DidFinish = true;
    }
}
