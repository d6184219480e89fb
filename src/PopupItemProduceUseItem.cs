/*
 * Runs a popup that previews using produce items on a card's potential gauge. SetData stores the
 * card, potential and item, and picks the gauge sprites by the potential's card type. Through a
 * TaskQueue it then loads the item image, draws the current gauge, and sets up either plus/minus
 * count selection or a fixed before/after count. Finally it hooks the reactive count `point` and
 * then sets it. Each later change of `point` recomputes the target gauge value, animates the
 * current-value bar toward it, refreshes the buttons and writes the count to the owning popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using System.Collections;

/// <summary>
/// プロデュースアイテム使用ポップアップ
/// </summary>
public class PopupItemProduceUseItem : AddTakeButtonBase
{
    // ゲージが動くスピード (単位: 秒)
    const float MoveTime = 0.5f;

    // アイテムイメージ
    [SerializeField]
    private RawImage itemImage;
    // アイテムの名前
    [SerializeField]
    private Text itemName;
    // ゲージの枠
    [SerializeField]
    private Image gaugeFrame;
    // ゲージの中身
    [SerializeField]
    private Image gaugeCover;
    // 現在ゲージ中身
    [SerializeField]
    private Image currentPointCover;
    // ゲージの種類アイコン
    [SerializeField]
    private Image typeIcon;
    // スキルのアイコン
    [SerializeField]
    private Image skillIcon;
    // ゲージの枠ダイアログ、楽曲、アイテム、アクティブ、パッション、ビジュアル
    [SerializeField]
    private Sprite[] gaugeFrameSprites;
    // ゲージの中身ダイアログ、楽曲、アイテム、アクティブ、パッション、ビジュアル]
    [SerializeField]
    private Sprite[] gaugeCoverSprites;
    // 現在ゲージの中身ダイアログ、楽曲、アイテム、アクティブ、パッション、ビジュアル]
    [SerializeField]
    private Sprite[] currentPointCoverSprites;
    // ゲージの種類アイコンダイアログ、楽曲、アイテム、アクティブ、パッション、ビジュアル]
    [SerializeField]
    private Sprite[] typeIconSprites;
    // スキルアイコンダイアログ、楽曲、アイテム、アクティブ、パッション、ビジュアル]
    [SerializeField]
    private Sprite[] skillIconSprites;
    // アイテム使用個数表示
    [SerializeField]
    private GameObject useSelectArea;
    // 増やすボタン
    [SerializeField]
    private CanvasButton plusButton;
    // 減らすボタン
    [SerializeField]
    private CanvasButton minusButton;
    // 数値
    [SerializeField]
    private Text valueText;
    // 使用前・後
    [SerializeField]
    private PopupPartBeforeAfter itemUseNumberFrame;

    /// <summary>
    /// Card master resolved for the potential's card type; its SkillPotential is the gauge's full
    /// value and its TypePotential decides whether the type icon shows.
    /// </summary>
    private CardMaster cardMaster;

    /// <summary>
    /// 現在選択中の値
    /// </summary>
    public int SelectedNumber { get { return point.Value; } }

    // ポテンシャル
    private NetworkModel.Potential potentialData;

    /// <summary>
    /// Number of this item the player owns, read when the setup step runs; upper limit for the
    /// selected count.
    /// </summary>
    private int maxNum;

    private ItemMaster itemMaster;

    /// <summary>
    /// Fill of the current-value bar as a scale, and, in the next field, the same position in
    /// potential units; moveGauge refreshes both each frame, so an interrupting animation begins
    /// where the bar stands.
    /// </summary>
    private float oldGaugeScale;

    private float oldGaugeValue;

    /// <summary>
    /// Potential after using the selected count: current potential plus Effect times count, not
    /// capped at SkillPotential.
    /// </summary>
    private int totalGaugeParam;

    /// <summary>
    /// True when the player picks the count with plus/minus buttons; false when the count is fixed
    /// and shown as owned before and after.
    /// </summary>
    private bool isSelectPopup;

    /// <summary>
    /// Owning popup that receives the selected count through SelectedProduceItem.
    /// </summary>
    private SimplePopup popup;


    /// <summary>
    /// 現在の選択値
    /// </summary>
    private ReactiveProperty<int> point =  new ReactiveProperty<int>();

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="popup">ポップアップ</param>
    /// <param name="card">カード</param>
    /// <param name="potential">現在値</param>
    /// <param name="itemMaster">アイテムマスター</param>
    /// <param name="useNum">使用個数</param>
    /// <param name="isSelectPopup">アイテムの使用個数が指定式かどうか</param>
    /// <param name="onFinish">完了時の処理</param>
    public void SetData(SimplePopup popup, NetworkModel.UserCard card, NetworkModel.Potential potential, ItemMaster itemMaster, int useNum, bool isSelectPopup, Action onFinish)
    {
        this.potentialData = potential;
        this.popup = popup;
        this.itemMaster = itemMaster;
        this.isSelectPopup = isSelectPopup;
        // Every gauge ratio below divides by this master's SkillPotential.
        cardMaster = card.GetPotentialCard(potential.cardTypeId);
        TaskQueue task = new TaskQueue();

        // アイテムの画像
        task.EnqueueLoadTexture(itemMaster.GetItemFileName(), t => itemImage.texture = t);

        // The potential's card type is the index into every sprite array, so each array needs an
        // entry for each type value, in the order its field comment lists.
        int type = (int)potentialData.cardTypeId;

        // ゲージの中身の画像
        gaugeCover.sprite = gaugeCoverSprites[  type ];

        // ゲージの枠の画像
        gaugeFrame.sprite = gaugeFrameSprites[  type ];

        // ゲージの種類の画像
        typeIcon.sprite = typeIconSprites[  type ];

        // スキルのアイコン
        skillIcon.sprite = skillIconSprites[  type ];

        // 現在ゲージの中身の画像
        currentPointCover.sprite = currentPointCoverSprites[type];

        // Runs after the texture step; the queued onFinish only follows once this step calls
        // task.Next().
        task.Enqueue(() =>
        {
            // ゲージの種類
            setGaugePointIcon();

            // 使用可能アイテム数
            maxNum = (int)itemMaster.GetPlayerItemIdNum();

            // 使用前のゲージの描画
            oldGaugeScale = setGotGaugeParameter(potentialData);
            // Example: potential 30 with SkillPotential 100 gives scale 0.3 and value 30, the
            // point the first animation starts from.
            oldGaugeValue = convertScaleToParameter(oldGaugeScale);
            // The current-value bar starts at the same fill as the base gauge, so both bars match
            // before any change.
            currentPointCover.transform.SetLocalScaleX(oldGaugeScale);

            // 上げるアイテムの個数の表示
            if (isSelectPopup)
            {
                useSelectArea.SetActive(true);
                plusButton.SetType(CanvasButton.Type.Plus);
                minusButton.SetType(CanvasButton.Type.Minus);
                valueText.text = useNum.ToString();
                // Taps and long presses both route to increaseItemNum/decreaseItemNum, which step
                // the count by one.
                plusButton.ButtonTapped += increaseItemNum;
                minusButton.ButtonTapped += decreaseItemNum;
                addLongTapEvent(plusButton.GetComponent<Button>(), increaseItemNum);
                addLongTapEvent(minusButton.GetComponent<Button>(), decreaseItemNum);

                // アイテムの名前の表示
                itemName.text = itemMaster.ItemName;
            }
            else
            {
                itemUseNumberFrame.gameObject.SetActive(true);
                // Fixed-count mode: the name carries the count, e.g. name×3, and the before/after
                // part shows owned items and owned minus the count.
                itemName.text = itemMaster.ItemName + "×" + useNum;

                // アイテムBEFOREAFTERの表示
                int beforeItem = (int)itemMaster.GetPlayerItemIdNum();
                // A count above the owned number gives a negative after value, which
                // PopupPartBeforeAfter draws in red.
                itemUseNumberFrame.SetData(PopupPartBeforeAfter.Type.Num, beforeItem, beforeItem - useNum);
            }

            // モデルの作成
            setModel();

            // Setting point after setModel has subscribed makes the subscription draw the gauge
            // and buttons for the starting count.
            point.Value = useNum;
            task.Next();
        });
        task.Enqueue(onFinish);
        task.Start();
    }

    /// <summary>
    /// ゲージの種類を表示
    /// </summary>
    void setGaugePointIcon()
    {
        // ダイアログの場合は非表示
        typeIcon.gameObject.SetActive(cardMaster.TypePotential != 0);
    }

    /// <summary>
    /// ゲージのパラメータのゲットと描画
    /// </summary>
    /// <returns>ゲージのスケール</returns>
    float setGotGaugeParameter(NetworkModel.Potential potentialData)
    {
        // ゲージの中身の描画
        gaugeCover.transform.SetLocalScaleX((float)potentialData.potential / (float)cardMaster.SkillPotential);
        // Returns the scale just set, potential divided by SkillPotential, e.g. 30 / 100 = 0.3.
        return gaugeCover.transform.localScale.x;
    }

    /// <summary>
    /// ゲージの動きをアニメーション
    /// </summary>
    /// <param name="startParam">動く前の数値</param>
    /// <param name="endParam">動いた後の数値</param>
    void animateGauge(float startParam, int endParam)
    {
        // Stopping the running animation first keeps two coroutines from writing the same bar; the
        // new one starts from oldGaugeValue, where the old one left off.
        StopAllCoroutines();
        // ゲージの値が最大値を超えていた時の処理
        if (endParam >= cardMaster.SkillPotential)
        {
            // Caps the target at a full gauge: potential 90 plus 3 × 10 = 120 animates only to 100
            // when SkillPotential is 100.
            endParam = cardMaster.SkillPotential;
        }
        // 現在値のゲージの中身
        StartCoroutine(moveGauge(currentPointCover, startParam, endParam));
    }

    /// <summary>
    /// ゲージの動きのアニメーション
    /// </summary>
    /// <param name="target">動くもの</param>
    /// <param name="startParam">動く前の数値</param>
    /// <param name="endParam">動いた後の数値</param>
    /// <returns></returns>
    IEnumerator moveGauge(Image target, float startParam, int endParam)
    {
        // GameUtility.Easing drives the callback over MoveTime with progress v; the scale is the
        // interpolated potential over SkillPotential, e.g. start 30, end 60, v 0.5 → 45 / 100 =
        // 0.45.
        return GameUtility.Easing(MoveTime, (v) =>
        {
            // The scale is read before being overwritten, so the saved values trail the drawn bar
            // by one step and give the start of any animation that interrupts this one.
            oldGaugeScale = target.transform.localScale.x;
            oldGaugeValue = convertScaleToParameter(oldGaugeScale);
            target.transform.SetLocalScaleX(Mathf.Lerp(startParam, endParam, v) / cardMaster.SkillPotential);
        });
    }

    /// <summary>
    /// スケールをパラメータに変換
    /// </summary>
    /// <param name="scaleX">スケール</param>
    /// <returns>パラメータ</returns>
    float convertScaleToParameter(float scaleX)
    {
        // Inverse of the gauge scale: scale 0.45 with SkillPotential 100 gives 45 potential
        // points.
        return cardMaster.SkillPotential * scaleX;
    }

    /// <summary>
    /// モデルの生成
    /// </summary>
    void setModel()
    {
        // Each new count recomputes the target, restarts the animation and, in selection mode,
        // refreshes buttons and text; AddTo ties the subscription to this component's lifetime.
        point.Subscribe(t =>
        {
            // Example: Effect 10 and count 3 add 30, so potential 40 gives a total of 70.
            int addGaugeParam = itemMaster.Effect * t;
            totalGaugeParam = (int)potentialData.potential + addGaugeParam;
            animateGauge(oldGaugeValue, totalGaugeParam);
            if (isSelectPopup)
            {
                // Minus is disabled at 1, so the buttons cannot take the count below one item.
                minusButton.IsEnabled = ( t > 1 );
                // Plus stays enabled only while more items are owned and the gauge is not yet
                // full; with potential 90, Effect 10, SkillPotential 100 and count 1, the total of
                // 100 disables it.
                plusButton.IsEnabled = ( t < maxNum ) && ( totalGaugeParam < cardMaster.SkillPotential );
                valueText.text = t.ToString();
            }
            // Pushes every count, including the starting one, to the owning popup, which reads the
            // choice from there.
            popup.SelectedProduceItem = t;
        }).AddTo(this);
    }

    /// <summary>
    /// アイテム数大を
    /// </summary>
    void increaseItemNum()
    {
        addValue(1);
    }

    /// <summary>
    /// アイテム数小を
    /// </summary>
    void decreaseItemNum()
    {
        takeValue(1);
    }
    /// <summary>
    /// アイテム数を増やす (チカチカ対応)
    /// </summary>
    /// <param name="value"></param>
    void addValue(int value)
    {
        // Refuses to add once the total has reached SkillPotential or the count already exceeds
        // maxNum, matching the plus button's disabled state.
        if(value < 0 || addPointValueCheck())
            return;

        // Clamped to the owned number, so a step past maxNum stops at maxNum.
        point.Value = Mathf.Min(point.Value + value, maxNum);
    }
    /// <summary>
    /// アイテム数を増やすのが無効かどうか確認
    /// </summary>
    /// <returns>無効なら true</returns>
    bool addPointValueCheck()
    {
        // カウントが最大値を超えているか、パラメータが最大値の場合は処理を中止
        return (point.Value > maxNum || !(totalGaugeParam < cardMaster.SkillPotential));
    }

    /// <summary>
    /// アイテム数を減らす (チカチカ対応)
    /// </summary>
    /// <param name="value"></param>
    void takeValue(int value)
    {
        // Counts of 1 or less are left unchanged and the result is floored at 1, so the selection
        // never drops to zero this way.
        if (value < 0 || point.Value <= 1)
            return;
        point.Value = Mathf.Max(point.Value - value, 1);
    }

    void OnDestroy()
    {
        // Stops any gauge animation still running when the popup is destroyed.
        StopAllCoroutines();
    }
}
