/*
 * Fires OnLongTap when a pointer is held on the object for waitTime seconds without moving far.
 * OnPointerDown records the press point and restarts a timer coroutine, OnPointerUp clears the
 * pressed flag, and the coroutine checks that flag, the enable switch and the movement only once
 * the wait ends.
 */
using System.Collections;
using Donuts.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;


/// <summary>
///
/// 長押し時に処理させたいオブジェクト、以下の用になるようにする
/// Modalパネルの上のレイヤーに長押し処理させたいオブジェクトを配置
/// ModalパネルをタップするとPopUpが閉じちゃうから。。
/// （ユーザーのタップも受け付け、デフォルトだとタップすると長押しも受け付ける仕様）
/// </summary>
public class LongTapController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //移動量がこれ以下だったらタップとみなす
    private const float TapDetectBorder = 0.0005f;
    public UnityEvent OnLongTap;

    /// <summary>
    /// Reset on every press and set to true just before OnLongTap is invoked.
    /// </summary>
    public bool IsInvoked { get; private set; }

    [SerializeField]
    private float waitTime = 0.5f;

    private bool canTap = true;
    private bool pressed;
    private Vector2 pressedPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressedPos = eventData.pressPosition;
        pressed = true;
        IsInvoked = false;
        // Stopping earlier coroutines makes each new press restart the wait, rather than letting
        // an older timer fire.
        StopAllCoroutines();
        StartCoroutine(wait());
    }

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(waitTime);

        //移動量の規定値以下でタップできる
        var diff = (Vector2) Input.mousePosition - pressedPos;
        // Dividing by screen width keeps the threshold independent of resolution: on a
        // 1000-pixel-wide screen, 20 pixels gives 0.02 squared, 0.0004, which fires, while 25
        // pixels gives 0.000625, which does not.
        diff /= ScreenManager.Width;
        if (!canTap || !pressed || diff.sqrMagnitude >= TapDetectBorder) yield break;

        IsInvoked = true;
        OnLongTap.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    public void DisableLongTap()
    {
        canTap = false;
    }

    public void EnableLongTap()
    {
        canTap = true;
    }
}
