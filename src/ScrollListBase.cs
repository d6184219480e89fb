/*
 * Implements a recycled scroll list: a pool of instantateNodeCount nodes is reused as the content
 * moves, and each node is repositioned and rebound to the data row it now covers. InitiateParams
 * must run first, because it initializes, sizes and places the content, lays out the pool, queues
 * slide-in animations and sets the first pickup. After that, SetScroll shifts nodes between the
 * pool's ends, SetParams and SetNewData swap data, and pickup logic keeps one highlighted row
 * fully visible.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Donuts.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

#endregion

public class
    ScrollListBase<T> : UIBehaviour where T : IListData
{
    #region 定数

    /// <summary>
    /// ノードの表示アニメーションを始める時間の遅延(s)
    /// </summary>
    private const float AnimationDelay = 0.2f;

    /// <summary>
    /// ノードの表示アニメーションに要する時間(s)
    /// </summary>
    private const float AnimationTime = 0.4f;

    /// <summary>
    /// スクロールバーのフェード時間(s)
    /// </summary>
    private const float ScrollBarFadeTime = 0.4f;

    /// <summary>
    /// ノードをピックアップ可能な速度
    /// </summary>
    private const long CanPickupMoveTime = 10;

    #endregion 定数

    #region enum

    #endregion enum

    #region SerializeField

    /// <summary>
    /// 初めにピックアップを表示するかどうか
    /// </summary>
    [SerializeField]
    private bool pickupOnStart = true;

    /// <summary>
    /// アニメーションを表示するかどうか
    /// </summary>
    [SerializeField]
    private bool hasAnimation = true;

    /// <summary>
    /// 生成するノードインスタンス
    /// </summary>
    [SerializeField]
    [Header("生成するノードインスタンス")]
    private RectTransform nodeBase;

    /// <summary>
    /// ノードのインスタンス数
    /// </summary>
    [SerializeField]
    [Header("ノードのインスタンス数")]
    [Range(0, 30)]
    protected int instantateNodeCount = 9;

    #endregion SerializeField

    #region private変数

    /// <summary>
	/// 扱うデータのリスト
	/// </summary>
    protected List<T> listData = new List<T>();

    /// <summary>
    /// Row count from the last SetParams; nodes whose data index falls outside 0 to maxData - 1 are
    /// hidden.
    /// </summary>
    private int maxData;
    /// <summary>
    /// Offset, in AnchoredPosition's sign, at which the node window last shifted. SetScroll keeps
    /// AnchoredPosition minus this between -2 * NodeScale and 0, changing it by one NodeScale per
    /// shift.
    /// </summary>
    protected float diffPreFramePosition;

    /// <summary>
    /// 現在中央にあるノードのNo
    /// </summary>
    protected int currentNodeNo;

    /// <summary>
    /// Pool nodes in on-screen order, with the first at data row currentNodeNo; SetScroll rotates
    /// it, while nodeInstances keeps creation order.
    /// </summary>
    private List<RectTransform> nodeList = new List<RectTransform>();
    private RectTransform rectTransfrom;
    private Vector3 originalPosition;
    /// <summary>
    /// Taken from the parent Mask's rect, or from the parent transform when there is no Mask.
    /// </summary>
    private Vector2 maskSize;
    /// <summary>
    /// True while moveTo eases the content; SetScroll skips movePickup and waitScrollDisable waits
    /// while it is set.
    /// </summary>
    private bool isMoving;
    private bool canScroll;

    private Scrollbar scrollbar;
    private Image scrollHandle;
    private Stopwatch stopWatch;
    /// <summary>
    /// Count of nodes given a slide-in in the current layout, which also serves as each node's
    /// stagger index.
    /// </summary>
    private int animCnt;
    /// <summary>
    /// Handle alpha recorded just before a fade, used as that fade's starting value.
    /// </summary>
    private float scrollBarAlpha;
    private Action nodeAnimation;
    private event Action animationFinished;

    #endregion private変数

    #region Property

    /// <summary>
    /// アニメーションを表示するかどうか
    /// </summary>
    public bool HasAnimation
    {
        get { return this.hasAnimation; }
    }

    protected int MaxData
    {
        get { return this.maxData; }
    }

    public ListScrollRect ScrollRect { get; private set; }

    /// <summary>
    /// ノードのインスタンス
    /// </summary>
    protected List<ListNode> nodeInstances = new List<ListNode>();

    protected RectTransform RectTrans
    {
        get
        {
            if (this.rectTransfrom == null)
            {
                this.rectTransfrom = this.GetComponent<RectTransform>();
            }
            return this.rectTransfrom;
        }
    }

    protected float AnchoredPosition
    {
        // The sign is normalized so that, on either axis, the value falls as the list scrolls
        // toward later rows.
        get { return this.ScrollRect.vertical ? -RectTrans.anchoredPosition.y : RectTrans.anchoredPosition.x; }
    }

    private float nodeScale = -1;

    public float NodeScale
    {
        get
        {
            // Computed once from the template's height or width, with -1 marking "not yet
            // computed". It reads ScrollRect, so it must not be read before initialize.
            if (this.nodeScale == -1 && this.nodeBase != null)
            {
                this.nodeScale = this.ScrollRect.vertical
                    ? this.nodeBase.sizeDelta.y
                    : this.nodeBase.sizeDelta.x;
            }
            return this.nodeScale;
        }
    }

    public Vector2 MaskSize
    {
        get { return this.maskSize; }
    }

    #endregion Property

    /// <summary>
    /// アニメーションが終了した時のイベント
    /// </summary>
    public event Action OnAnimationFinished
    {
        add { this.animationFinished += value; }
        remove { this.animationFinished -= value; }
    }

    /// <summary>
	/// 初期化処理
	/// </summary>
    private void initialize()
    {
        ScrollRect = this.GetComponentInParent<ListScrollRect>();
        ScrollRect.content = RectTrans;

        originalPosition = RectTrans.anchoredPosition;
        nodeBase.gameObject.SetActive(false);
        stopWatch = new Stopwatch();

        var mask = GetComponentInParent<Mask>();
        var maskRect = mask == null ? transform.parent : mask.transform;
        maskSize = maskRect.GetComponent<RectTransform>().sizeDelta;

        scrollbar = ScrollRect.vertical ? ScrollRect.verticalScrollbar : ScrollRect.horizontalScrollbar;
        if (scrollbar != null)
        {
            scrollHandle = scrollbar.handleRect.GetComponent<Image>();
        }
    }

    /// <summary>
    /// リストを初期化する
    /// </summary>
    /// <param name="data">データ</param>
    public void InitiateParams(List<T> data, Action callback = null, bool animationFlg = true, int pickupId = 0)
    {
        //一つ前に表示していたものが残っていないか念のため確認
        var ites = this.GetComponentsInChildren<iTween>(true);
        foreach (var v in ites)
        {
            iTween.Stop(v.gameObject);
        }

        if (this.ScrollRect == null)
        {
            this.initialize();
        }

        if (scrollbar != null)
        {
            // Stops this behaviour's coroutines, including any running move or delayed disable,
            // and hides the handle at alpha 0 so the next fade starts from 0.
            StopAllCoroutines();
            scrollHandle.canvasRenderer.SetAlpha(0.0f);
            scrollBarAlpha = scrollHandle.canvasRenderer.GetAlpha();
            scrollHandle.gameObject.SetActive(false);
        }

        canScroll = this.checkCanScroll(data);

        // Scrollable lists reach the pickup row by scrolling, so their pickup slot starts at 0 and
        // is advanced below. Fixed lists start at row 0 and pick slot pickupId directly.
        var newPickup = canScroll ? 0 : pickupId;
        currentNodeNo = canScroll ? pickupId : 0;
        hasAnimation = animationFlg;
        // Baseline for a content offset that puts row pickupId at the start.
        diffPreFramePosition = -currentNodeNo * this.NodeScale;

        this.SetParams(data, true);
        nodeAnimation = null;
        nodeList.Clear();
        this.setInitialPosition(currentNodeNo);

        // Walks the window back to the clamped content position and advances the pickup slot in
        // step. Example: NodeScale 100, mask 300, 6 rows, pickupId 5: the content clamps to 300,
        // the loop runs twice, and the result is currentNodeNo 3 with pickup slot 2, which is row
        // 5.
        while (canScroll && this.AnchoredPosition - diffPreFramePosition > 0)
        {
            diffPreFramePosition += this.NodeScale;
            this.currentNodeNo--;
            newPickup++;
        }

        //一時的にスクロールを操作不能にする
        ScrollRect.enabled = false;

        this.animCnt = 0;
        for (var i = 0; i < this.instantateNodeCount; i++)
        {
            RectTransform rectTrans = null;
            if (this.nodeInstances.Count == i)
            {
                rectTrans = Instantiate(this.nodeBase);
                rectTrans.SetParent(transform, false);
                rectTrans.name = i.ToString();
                this.nodeInstances.Add(rectTrans.GetComponent<ListNode>());
            }
            else
            {
                rectTrans = this.nodeInstances[i].gameObject.GetComponent<RectTransform>();
            }
            nodeList.Add(rectTrans);

            // Only vertical lists animate, and only nodes with data whose row lies inside the
            // visible window; those nodes start shifted right by the mask width.
            var hasAnim = hasAnimation && ScrollRect.vertical && RectTrans.anchoredPosition.y <= NodeScale * (i + currentNodeNo)
                          && RectTrans.anchoredPosition.y + this.maskSize.y > NodeScale * (i + currentNodeNo) &&
                          data.Count > i;
            rectTrans.anchoredPosition = ScrollRect.vertical
                ? new Vector2(hasAnim ? this.maskSize.x : 0, -NodeScale * (i + currentNodeNo))
                : new Vector2(NodeScale * (i + currentNodeNo), 0);

            //インスタンスを更新
            OnUpdateNode(i + currentNodeNo, rectTrans.gameObject);

            //データがないときに黒ノードが見えないようにするため
            if (rectTrans.gameObject.activeSelf && hasAnim)
            {
                // Each animated node takes the next stagger index, so visible rows slide in from
                // the first downward.
                this.nodeAnimation += this.getAnimation(rectTrans, this.animCnt++);
            }
        }

        if (canScroll)
        {
            if (hasAnimation)
            {
                waitAnimation(enableScroll);
            }
            else
            {
                enableScroll();
            }
        }
        else
        {
            if (hasAnimation)
            {
                waitAnimation();
            }
            // Fixed lists disable scrolling immediately with no fade, while the wait still raises
            // OnAnimationFinished.
            disableScroll();
        }

        if (this.pickupOnStart && data.Count != 0)
        {
            // newPickup indexes the pool, which matches on-screen order here because nodeList was
            // just rebuilt from it.
            this.nodeInstances[newPickup].Pickup();
        }

        stopWatch.Reset();
        // With the watch restarted, OnPickup ignores unforced pickups within CanPickupMoveTime (10
        // ms) of this layout.
        stopWatch.Start();

        this.startAnimation(this.nodeAnimation);

        if (callback != null)
        {
            callback();
        }
    }

    private void waitAnimation(Action onFinish = null)
    {
        // Matches the last node's finish: 3 animated nodes give (3 - 1) * 0.2 + 0.4 = 0.8 s.
        // Horizontal lists never animate, so they wait 0 s.
        var waitTime = ScrollRect.vertical ? (this.animCnt - 1) * AnimationDelay + AnimationTime : 0;
        nodeAnimation += () => StartCoroutine(GameUtility.WaitSeconds(() =>
        {
            if (onFinish != null)
            {
                onFinish();
            }
            if (this.animationFinished != null)
            {
                this.animationFinished();
            }
        }, waitTime));
    }

    private void setInitialPosition(int pickupId)
    {
        pickupId = Mathf.Clamp(pickupId, 0, listData.Count);
        float px0, px1;
        px0 = px1 = originalPosition.x;
        float py0, py1;
        py0 = py1 = originalPosition.y;
        if (ScrollRect.vertical)
        {
            py0 += NodeScale * pickupId;
            // The limit is the scroll extent (content length minus mask length), or 0 for a fixed
            // list. Example: 6 rows of 100 under a 300 mask with pickupId 5 gives 500, clamped to
            // 300.
            py1 = canScroll ? NodeScale * this.maxData - this.maskSize.y : 0;
        }
        else
        {
            px0 -= NodeScale * pickupId;
            px1 = canScroll ? NodeScale * this.maxData - this.maskSize.x : 0;
        }
        var pos0 = Mathf.Clamp(px0, -px1, 0);
        var pos1 = Mathf.Clamp(py0, 0, py1);
        RectTrans.anchoredPosition = new Vector2(pos0, pos1);
    }

    private Action getAnimation(RectTransform node, int index)
    {
        return () =>
        {
            // Slides the node left by the mask width back to its resting place, starting index *
            // 0.2 s late and taking 0.4 s.
            iTween.MoveAdd(node.gameObject, iTween.Hash(
                "x", -this.maskSize.x,
                "delay", index * AnimationDelay,
                "time", AnimationTime,
                "easeType", iTween.EaseType.easeOutQuad));
        };
    }

    private void startAnimation(Action animation)
    {
        if (animation == null)
        {
            return;
        }

        // While an enclosing Tween is still running, the animation waits for its OnFinish.
        var tween = GetComponentInParent<Tween>();
        if (tween != null)
        {
            if (tween.DidFinish)
            {
                animation();
            }
            else
            {
                tween.OnFinish += animation;
            }
        }
        else
        {
            animation();
        }
    }

    /// <summary>
    /// スクロールを可能にする
    /// </summary>
    private void enableScroll()
    {
        ScrollRect.enabled = true;
        if (scrollbar != null)
        {
            // Also ends any move or delayed disable still running on this behaviour before the
            // handle fades up over ScrollBarFadeTime.
            StopAllCoroutines();
            scrollHandle.gameObject.SetActive(true);
            var config = new CanvasRendererFadeConfig(scrollBarAlpha, 1, ScrollBarFadeTime, this);
            scrollHandle.canvasRenderer.FadeAlpha(config);
        }
    }

    /// <summary>
    /// スクロールを不可能にする
    /// </summary>
    private void disableScroll(float duration = 0)
    {
        ScrollRect.enabled = false;
        if (scrollbar != null)
        {
            StopAllCoroutines();
            // The handle is deactivated by the completion action. InitiateParams passes duration
            // 0; waitScrollDisable passes ScrollBarFadeTime.
            var conf = new CanvasRendererFadeConfig(scrollBarAlpha, 0, duration, this, () =>
            {
                scrollHandle.gameObject.SetActive(false);
            });
            scrollHandle.canvasRenderer.FadeAlpha(conf);
        }
    }

    /// <summary>
    /// スクロール出来るかどうかの判定
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool checkCanScroll(List<T> data)
    {
        // A list scrolls only when its total length exceeds the visible length: the mask height
        // when vertical, the ScrollRect's own width when horizontal. Four rows of 100 under a 300
        // mask scroll; three do not.
        return ScrollRect.vertical
            ? maskSize.y < NodeScale * data.Count
            : ScrollRect.GetComponent<RectTransform>().sizeDelta.x < NodeScale * data.Count;
    }

    /// <summary>
    /// スクロール表示
    /// </summary>
    public void SetScroll()
    {
        // Once scrolling forward exceeds two rows of slack, the first pool node moves to one row
        // past the last and is bound there. Example: NodeScale 100, 9 nodes, currentNodeNo 0,
        // offset -250: the node goes to row 9, currentNodeNo becomes 1 and the baseline becomes
        // -100.
        while (AnchoredPosition - diffPreFramePosition < -this.NodeScale * 2)
        {
            this.diffPreFramePosition -= NodeScale;
            var rect = nodeList[0];
            nodeList.RemoveAt(0);
            nodeList.Add(rect);
            var v = this.NodeScale * this.instantateNodeCount + this.NodeScale * this.currentNodeNo;
            rect.anchoredPosition = ScrollRect.vertical ? new Vector2(0, -v) : new Vector2(v, 0);
            OnUpdateNode(this.instantateNodeCount + this.currentNodeNo, rect.gameObject);
            this.currentNodeNo++;
        } // end while

        // Once scrolling back passes the baseline, the last pool node moves to one row before the
        // current first and is rebound.
        while (AnchoredPosition - diffPreFramePosition > 0)
        {
            this.diffPreFramePosition += this.NodeScale;
            var lastNo = this.instantateNodeCount - 1;
            var node = nodeList[lastNo];
            nodeList.RemoveAt(lastNo);
            nodeList.Insert(0, node);
            currentNodeNo--;

            var v = this.NodeScale * this.currentNodeNo;
            node.anchoredPosition = ScrollRect.vertical ? new Vector2(0, -v) : new Vector2(v, 0);
            //表示させるカードを変える
            this.OnUpdateNode(this.currentNodeNo, node.gameObject);
        } // end while
        // Skipped during moveTo, so a programmatic scroll toward a picked node does not move the
        // pickup.
        if (!isMoving)
        {
            movePickup();
        }
    }

    private void movePickup()
    {
        var preIndex = listData.FirstIndexOf(d => d.IsPickuped);
        if (preIndex == -1)
        {
            return;
        }

        // Converts the fully visible range to rows by rounding. Example: NodeScale 100, mask 300,
        // offset -260 gives range 260 to 460, which is rows 3 to 5, so a pickup on row 1 moves to
        // row 3.
        var range = getRange();
        var min = Mathf.RoundToInt(range.x / NodeScale);
        var max = Mathf.RoundToInt(range.y / NodeScale);
        var newPickup = Mathf.Clamp(preIndex, min, max);

        stopWatch.Reset();
        stopWatch.Start();
        if (preIndex != newPickup)
        {
            SoundManager.Instance.PlaySE(SE.SelectCursor);
            // The sound and the pickup happen only when the clamped row differs; the pickup goes
            // to the pool node currently bound to that row.
            nodeInstances.Find(n => n.DataId == newPickup).Pickup();
        }
    }

    public void OnPickup(ListNode node, bool forceMove = false)
    {
        // Stop freezes the elapsed time, so once it passes the limit, later pickups also pass
        // until the watch is restarted.
        stopWatch.Stop();

        if (stopWatch.ElapsedMilliseconds > CanPickupMoveTime || forceMove)
        {
            var range = getRange();
            var pos = node.GetComponent<RectTransform>().anchoredPosition;
            // diff is how far the node's start lies outside the visible range. Example: range 260
            // to 460 with a node at 500 gives diff 40, and scrolling 40 forward moves the range to
            // 300 to 500.
            var target = ScrollRect.vertical ? -pos.y : pos.x;
            var diff = 0f;
            if (target < range.x)
            {
                diff = target - range.x;
            }
            else if (range.y < target)
            {
                diff = target - range.y;
            }
            if (diff == 0)
            {
                return;
            }

            this.ScrollRect.velocity = Vector2.zero;
            StartCoroutine(this.moveTo(ScrollRect.vertical ? new Vector2(0, diff) : new Vector2(-diff, 0)));
        }
    }

    private IEnumerator moveTo(Vector2 delta)
    {
        // Moves the anchored position, so the result also passes through ScrollRect's normal scroll
        // handling.
        var from = this.RectTrans.anchoredPosition;
        var to = from + delta;

        // moveTo has no yield, so this runs at call time; the second action passed to Easing
        // clears it.
        this.isMoving = true;
        return GameUtility.Easing(0.4f,
            v =>
            {
                this.RectTrans.anchoredPosition = Vector2.Lerp(from, to, v);
            },
            () =>
            {
                this.isMoving = false;
            });
    }

    private Vector2 getRange()
    {
        // Offsets of the first and last rows that fit entirely in the mask, measured from the
        // content start.
        return new Vector2(-this.AnchoredPosition,
            -this.AnchoredPosition + (this.ScrollRect.vertical ? this.maskSize.y : this.maskSize.x) - NodeScale);
    }

    /// <summary>
    /// パラメータの初期化
    /// </summary>
    /// <param name="data"></param>
    public void SetParams(List<T> data, bool isIgnoreScrollCheck = false)
    {
        // Reset stops the watch at 0, so OnPickup acts only when forced until InitiateParams or
        // movePickup restarts it.
        stopWatch.Reset();
        maxData = data.Count;
        this.listData = data;
        setViewSize();
        if (!isIgnoreScrollCheck)
        {
            this.checkScrollRect();
        }
    }

    /// <summary>
    /// 表示領域のサイズを変更
    /// </summary>
    protected virtual void setViewSize()
    {
        var currentSizeDelta = RectTrans.sizeDelta;
        if (ScrollRect.vertical)
        {
            // One NodeScale per row: 12 rows of 100 give 1200.
            currentSizeDelta.y = NodeScale * this.MaxData;
        }
        else
        {
            currentSizeDelta.x = NodeScale * this.MaxData;
        }

        RectTrans.sizeDelta = currentSizeDelta;
    }

    protected void checkScrollRect()
    {
        canScroll = this.checkCanScroll(listData);
        if (scrollbar != null)
        {
            this.scrollBarAlpha = scrollHandle.canvasRenderer.GetAlpha();
        }

        if (canScroll)
        {
            this.enableScroll();
        }
        else
        {
            // A list that no longer scrolls returns to its start by force-picking the node bound
            // to row 0, if there is one.
            var node = this.nodeInstances.FirstOrDefault(n => n.DataId == 0);
            if (node != null)
            {
                this.OnPickup(node, true);
            }
            StartCoroutine(waitScrollDisable());
        }
    }

    private IEnumerator waitScrollDisable()
    {
        while (this.isMoving)
        {
            yield return null;
        }

        // Fades the handle out only after any moveTo finishes.
        disableScroll(ScrollBarFadeTime);
    }

    /// <summary>
    /// ノードを更新する
    /// </summary>
    /// <param name="dataIndex"></param>
    /// <param name="obj"></param>
    public virtual void OnUpdateNode(int dataIndex, GameObject obj)
    {
        obj.SetActive(true);
        var node = obj.GetComponentInChildren<ListNode>();
        // DataId is set even for out-of-range rows, so each node keeps its slot's row for
        // SetNewData and pickup lookups.
        node.DataId = dataIndex;
        if (dataIndex < 0 || dataIndex >= this.maxData)
        {
            obj.SetActive(false);
            return;
        }
        node.ChangeData(dataIndex, this.listData[dataIndex]);
    }

    /// <summary>
    /// 全てのノードを最新データに更新する
    /// </summary>
    public void UpdateAllNode()
    {
        if (this.nodeInstances != null)
        {
            this.nodeInstances.ForEach(n => { n.UpdateData(); });
        }
    }

    public void SetNewData(List<T> data)
    {
        this.SetParams(data);
        // Nodes keep their slots; each is rebound to the new item at its DataId, or hidden when
        // the new list is shorter.
        this.nodeInstances.ForEach(n =>
        {
            if (n.DataId >= 0 && n.DataId < data.Count)
            {
                n.gameObject.SetActive(true);
                n.ChangeData(n.DataId, data[n.DataId]);
            }
            else
            {
                n.gameObject.SetActive(false);
                return;
            }
        });
    }

    #region コールバック

    void OnDisable()
    {
        // Cleared so that a move cut short by disabling cannot leave SetScroll and
        // waitScrollDisable waiting.
        isMoving = false;
    }

    #endregion コールバック
}
