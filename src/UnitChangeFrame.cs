/*
 * Home-screen frame showing the main unit's name, its total HP, ATK and CP, and the faces of its
 * group-1 slots 1 to 3, and it opens the unit change popup when tapped. Initialize loads the frame
 * sprite and an empty-slot texture through the task queue, then fills the display. The popup
 * redraws the display when it closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts.Common;

/// <summary>
/// HOMEのパーティ変更ボタンにするフレームの機能を実装するスクリプトをまとめたコンポーネント。
/// </summary>
public class UnitChangeFrame : MonoBehaviour
{
    [SerializeField]
    [Header("ユニットカードの顔画像")]
    private RawImage[] unitImages;

    [SerializeField]
    [Header("ユニットグループ名テキスト")]
    private Text unitListName;

    [SerializeField]
    [Header("総HPテキスト")]
    private Text totalHp;

    [SerializeField]
    [Header("総ATKテキスト")]
    private Text totalAtk;

    [SerializeField]
    [Header("総CPテキスト")]
    private Text totalCp;

    [SerializeField]
    [Header("ユニット変更ボタン")]
    private CanvasButton button;

    //バックカードの黒い部分の画像
    private Texture noCardTexture;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize(TaskQueue task)
    {
        //ボタンの初期化
        button.SetType(CanvasButton.Type.UnitChange);
        // Another Initialize call subscribes again, and each tap would then open the popup once
        // per subscription.
        button.ButtonTapped += OnClicked;

        //フレームの初期化
        task.EnqueueLoadSprite(SpriteID.UnitChangeFrame, sprite =>
        {
            var image = GetComponent<Image>();
            image.sprite = sprite;
        });
        // Card face 0 is the texture used for empty slots.
        task.EnqueueLoadTexture(CardMaster.GetCardFaceFileName(0), texture => noCardTexture = texture);
        task.Enqueue(() =>
        {
            // Runs after the loads so that noCardTexture is set before any empty slot uses it.
            SetUnitGroupData();
            task.Next();
        });
    }
    
    /// <summary>
    /// フレームの表示を最新の状態にする
    /// </summary>
    public void SetUnitGroupData()
    {
        //ユニットグループの取得
        var mainUnit = Player.Instance.GetMainUnit();

        unitListName.text = mainUnit.unitName;
        totalHp.text = mainUnit.GetTotalHP().ToString();
        totalAtk.text = mainUnit.GetTotalAtk().ToString();
        totalCp.text = mainUnit.GetTotalCost().ToString();

        //取得したグループからユニットカードデータを取り出して、Imageにセットする
        for (int idx = 0; idx < 3; idx++) //ユニットフレームは常に3枚表示
        {
            // Returns null for an empty slot, which then gets the empty-slot texture.
            var unit = mainUnit.GetCardFromPosition(1, idx + 1); //グループ1の配置番号順に取得する
            var img = unitImages[idx];

            if (unit != null)
            {
                // img is declared inside the loop, so each callback sets its own slot's image.
                SingletonMonoBehaviour<ResourceManager>
                    .Instance
                    .LoadTexture(unit.UserCard.Master.GetCardFaceFileName(), tex => img.texture = tex, 1);
            }
            else
            {
                //ユニットを拠点から外している場合は黒背景画像を使用
                img.texture = noCardTexture;
            }
        }
    }

    public void OnClicked()
    {
        BasePopUp<UnitChangePopup>.CreateInstance(popup =>
        {
            // Redraws the frame whenever the popup closes.
            popup.OnClose += SetUnitGroupData;
        }, PopUpAlphaType.Light);
    }
}
