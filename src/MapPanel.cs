/*
 * Shows the map background in two halves and lets the player drag it within bounds. AnimateMap
 * works out the allowed range from the panel and its parent. It then moves the chosen city to the
 * centre and scales the panel to 1. Dragging is enabled only when that scaling completes, and
 * every drag is clamped to the same range.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapPanel : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// Both tweens wait one second, then run for 0.3 seconds.
    /// </summary>
    private const float AnimationTime = 0.3f;
    private const float AnimationDelay = 1f;

    [SerializeField]
    private RectTransform parentRect, rect;
    [SerializeField]
    private RawImage leftPanel, rightPanel;

    private bool canDrag;
    private Vector2 range;

    /// <summary>
    /// サイズ(2枚分)の参照(書き換え不可)
    /// </summary>
    public Vector2 Size
    {
        get
        {
            return rect.sizeDelta;
        }
    }

    /// <summary>
    /// 背景テクスチャ読込
    /// </summary>
    /// <param name="task">読み込みタスク</param>
    /// <param name="kind">検索種別</param>
    public void SetBackground(TaskQueue task, global::ScoutKind kind)
    {
        // Legend maps use a different background set; each set is two textures, one per half.
        string id = kind == global::ScoutKind.Legend ? "bg_044" : "bg_001";
        task.EnqueueLoadTexture(id + "_01.jpg", (tex) =>
        {
            tex.filterMode = FilterMode.Point;
            leftPanel.texture = tex;
        });

        task.EnqueueLoadTexture(id + "_02.jpg", (tex) =>
        {
            tex.filterMode = FilterMode.Point;
            rightPanel.texture = tex;
        });
    }

    /// <summary>
    /// マップをズームアウトする
    /// </summary>
    /// <param name="latestCity">最新情報のイベント発生都市の位置</param>
    public void AnimateMap(Vector2 latestCity)
    {
        // Half the size difference is how far the panel can move each way before an edge shows; a
        // 2048x1024 panel in an 1136x640 parent gives a range of (456, 192).
        this.range = (parentRect.sizeDelta - rect.sizeDelta) / 2.0f;
        this.range.x = Mathf.Abs(range.x);
        this.range.y = Mathf.Abs(range.y);

        // Moving to the negated city position brings that city to the centre, clamped to the
        // range.
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "position", this.clamp(-latestCity),
            "time", AnimationTime,
            "delay", AnimationDelay,
            "easeType", iTween.EaseType.linear));
        // startDrag is found by name when the scale ends, so renaming it leaves dragging disabled.
        iTween.ScaleTo(this.gameObject, iTween.Hash(
            "x", 1,
            "y", 1,
            "time", AnimationTime,
            "delay", AnimationDelay,
            "easeType", iTween.EaseType.linear,
            "oncomplete", "startDrag",
            "oncompletetarget", this.gameObject));
    }

    private void startDrag()
    {
        canDrag = true;
    }

    public void OnDrag(PointerEventData data)
    {
        // Drags are ignored until the zoom tween has finished and throughout the tutorial.
        if (this.canDrag && !TutorialManager.Instance.InTutorial)
        {
            Vector2 pos = this.transform.position;
            this.transform.position = this.clamp(pos + data.delta);
        }
    }

    private Vector3 clamp(Vector2 vec)
    {
        // The z coordinate is always reset to 0.
        return new Vector3(Mathf.Clamp(vec.x, -this.range.x, this.range.x),
                           Mathf.Clamp(vec.y, -this.range.y, this.range.y));
    }
}
