/*
 * Drives a tappable icon that appears at a random screen position and drifts under a random
 * Rigidbody2D velocity. It has two modes: an action scout icon set up by Initialize, or a fever
 * icon set up by InitializeForFever. One initializer must run before OnClick, because OnClick
 * reads the manager and, in fever mode, the icon data. A tap passes the icon's position to
 * ScoutAnimationOrderManager to play the matching pickup animation. The icon is then hidden for
 * reuse if it is a slot icon, or destroyed otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// アクションスカウト/特殊アイコン
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class ActionIcon : MonoBehaviour
{
    /// <summary>
    /// 枠からのマージン
    /// </summary>
    private const float Margin = 80f;

    /// <summary>
    /// 最高速度
    /// </summary>
    private const float MaxSpeed = 480f;

    /// <summary>
    /// 最低速度
    /// </summary>
    private const float MinSpeed = 60f;

    /// <summary>
    /// フィーバー 種類アイコン
    /// </summary>
    [SerializeField]
    private Image icon;

    /// <summary>
    /// 親アニメーション管理クラス
    /// </summary>
    private ScoutAnimationOrderManager animManager;

    /// <summary>
    /// フィーバー情報
    /// </summary>
    private NetworkModel.IconData feverIconData;

    /// <summary>
    /// タップした時のコールバック処理
    /// </summary>
    private System.Action callback;

    /// <summary>
    /// スロットアイコンの場合 true
    /// </summary>
    private bool isSlotIcon;

    /// <summary>
    /// フィーバー値
    /// </summary>
    private int feverValue;

    /// <summary>
    /// アクションスカウトアイコンを初期化する。
    /// </summary>
    /// <param name="animManager">親アニメーション管理クラス</param>
    /// <param name="isSlotIcon">スロットかどうか</param>
    public void Initialize(ScoutAnimationOrderManager animManager, ScoutScreen scoutScreen, bool isSlotIcon)
    {
        this.animManager = animManager;
        this.isSlotIcon = isSlotIcon;
        scoutScreen.SetItemTouchCount(gameObject, isSlotIcon);
        setPositionAndVelocity();
    }

    /// <summary>
    /// フィーバーアイコンを初期化する。
    /// </summary>
    /// <param name="animManager">親アニメーション管理クラス</param>
    /// <param name="iconData">フィーバーに関する情報</param>
    /// <param name="value">フィーバー値</param>
    /// <param name="callback">コールバック処理</param>
    public void InitializeForFever(ScoutAnimationOrderManager animManager, NetworkModel.IconData iconData, int value, System.Action callback)
    {
        this.animManager = animManager;
        this.feverIconData = iconData;
        this.feverValue = value;
        this.isSlotIcon = false;
        this.callback = callback;
        setPositionAndVelocity();
    }

    /// <summary>
    /// アイコンの初期位置と初速度を設定する
    /// </summary>
    private void setPositionAndVelocity()
    {
        // Half the resolution gives the screen extents around the centre. For example, at 1136×640
        // the icon spawns with x in -568..488 and y in -240..320, because Margin keeps it off the
        // right and bottom edges.
        Vector2 range = ScreenManager.CurrentResolution / 2;

        // 位置設定
        float x = Random.Range(-range.x, range.x - Margin);
        float y = Random.Range((-range.y) + Margin, range.y);
        transform.SetPosition(x, y);
        
        // 速度設定
        x = (Random.value < 0.5f ? 1 : -1) * Random.Range(MinSpeed, MaxSpeed);
        // Each axis gets a magnitude between MinSpeed and MaxSpeed and its own random sign. So
        // neither axis ever starts slower than 60 in either direction.
        y = (Random.value < 0.5f ? 1 : -1) * Random.Range(MinSpeed, MaxSpeed);
        GetComponent<Rigidbody2D>().velocity = new Vector2(x, y);
    }

    /// <summary>
    /// タップした時の処理
    /// </summary>
    public void OnClick()
    {
        // A null feverIconData marks an action scout icon, since only InitializeForFever sets it.
        if (feverIconData == null)
        {
            animManager.GetActionIcon(transform.position);
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
            // The fever callback runs before the pickup animation is requested.
            animManager.SetFeverIconGetAnim(feverValue, transform.position, feverIconData.iconType, icon.sprite);
        }
        
        if (isSlotIcon)
        {
            // 使いまわすため
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
