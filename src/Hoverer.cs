/*
 * Moves the object along range around where it stood when StartHover was called, one sine cycle
 * per cycleTime seconds, then calls OnFinish.
 */
using System;
using System.Collections;
using UnityEngine;

public class Hoverer : MonoBehaviour
{
    [SerializeField, Header("移動範囲")]
    private Vector2 range;
    [Header("1周にかかる時間")]
    [SerializeField]
    private float cycleTime;
    [SerializeField, Header("終了時間(0なら無限)")]
    private float endTime;

    private Vector2 defaultPos;

    public Action OnFinish;

    public void StartHover()
    {
        defaultPos = transform.localPosition;
        // Zero becomes float.MaxValue so the loop runs until stopped.
        if(endTime == 0)
        {
            endTime = float.MaxValue;
        }
        StartCoroutine(move());
    }

    private IEnumerator move()
    {
        for(float t = 0; t < endTime;t += Time.deltaTime)
        {
            // With cycleTime 2, t 0.5 gives rate 1.
            var rate = Mathf.Sin(Mathf.PI * 2 * t / cycleTime);
            transform.localPosition = defaultPos + range * rate;
            yield return null;
        }

        if(OnFinish != null)
        {
            OnFinish();
        }
    }
}
