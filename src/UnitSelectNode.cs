/*
 * Fills one unit row with its name, total HP, attack, cost against the player's max charisma, a
 * highlight for the main unit, and the first row's three card slots. The button is a grouping
 * button in select mode and a Decide button in change mode. In change mode it is disabled for the
 * main unit or for a unit with an empty active list, and each tap goes to the parent manager's
 * OnTap.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;
/// <summary>
/// ユニットの選択のテクスチャが持つスクリプト
/// </summary>
public class UnitSelectNode : ListNode
{
    /// <summary>
    /// 編成中のユニットの時に強調表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Image frame;

    /// <summary>
    /// ユニットの名前を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text unitName;

    /// <summary>
    /// 体力を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text hp;

    /// <summary>
    /// 攻撃力を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text atk;

    /// <summary>
    /// コストを表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text cp;

    /// <summary>
    /// 配置しているカードを表示するテクスチャ
    /// </summary>
    [SerializeField]
    private RawImage[] cardImages;

    /// <summary>
    /// ボタン
    /// </summary>
    [SerializeField]
    private CanvasButton button;

    /// <summary>
    /// 選択中
    /// </summary>
    [SerializeField]
    private Image selected;

    [SerializeField]
    private Sprite normalSprite;

    [SerializeField]
    private Sprite selectedSprite;

    /// <summary>
    /// Placeholder textures taken from the card images on the first ChangeData, before any card
    /// texture replaces them.
    /// </summary>
    private Texture[] emptyCardTextures;

    /// <summary>
    /// The row this node currently shows; a late card texture is dropped once the node has moved on
    /// to another row.
    /// </summary>
    private IListData currentData;

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="dataId">データID</param>
    /// <param name="iData">カード</param>
    public override void ChangeData(int dataId, IListData iData)
    {
        var data = ((UnitSelectListData)iData).Data;
        currentData = iData;
        unitName.text = data.unitName;
        hp.text = data.GetTotalHP().ToString();
        atk.text = data.GetTotalAtk().ToString();
        // Cost reads as total over max charisma, for example 45/60.
        cp.text = data.GetTotalCost() + "/" + Player.Instance.UserStatus.maxCharisma;
        var listManager = GetComponentInParent<UnitSelectListManager>();
        if (data.mainUnitFlg)
        {
            frame.sprite = selectedSprite;
            selected.gameObject.SetActive(true);
        }
        else
        {
            frame.sprite = normalSprite;
            selected.gameObject.SetActive(false);
        }
        // Only the three slots of row 1 are shown, and empty slots get back the texture they
        // started with.
        if (emptyCardTextures == null)
        {
            emptyCardTextures = cardImages.Select(c => c.texture).ToArray();
        }
        for (int i = 0; i < 3; i++)
        {
            // Positions are 1-based, so image i shows row 1, position i+1.
            var card = data.GetCardFromPosition(1,i + 1);
            var img = cardImages[i];
            if(card != null)
            {
                ResourceManager.Instance.LoadTexture(card.UserCard.Master.GetCardFileName(),tex => { if (ReferenceEquals(currentData, iData)) img.texture = tex; });
            }
            else
            {
                img.texture = emptyCardTextures[i];
            }
        }
        button.Enable();
        if (listManager.ListType == UnitSelectListManager.Type.Select)
        {
            button.SetType(CanvasButton.Type.Grouping);
        }
        else
        {
            button.SetType(CanvasButton.Type.Decide);
            if(data.mainUnitFlg || !data.ActiveList.Any())
            {
                button.Disable();
            }
        }
        if(TutorialManager.Instance.InTutorial)
        {
            // In the tutorial only the first row stays usable; its button is handed to
            // UnitSelectTutorial and every other row's button is disabled.
            if(dataId == 0)
            {
                var unitSelect = FindObjectOfType<UnitSelectTutorial>();
                unitSelect.EditUnit01Button = button.gameObject;
            }
            else
            {
                button.Disable();
            }
        }
        // The handler of an earlier ChangeData is cleared, so a reused row calls OnTap once.
        button.ClearCallback();
        button.ButtonTapped += delegate
            {
                listManager.OnTap(data);
            };
    }
}
