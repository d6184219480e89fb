/*
 * Lets the player pick how many of the item with id CollectGuardId to use, from 1 up to
 * maxSettableNum. SetData fills in the name and count and hooks the plus and minus buttons for
 * both taps and long taps. It also subscribes to point, so every change of point enables or
 * disables the buttons, updates the count text and passes the value to the popup. onFinish runs
 * once the item image has loaded.
 */
using Donuts;
using Donuts.Network;
using NetworkModel;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class PopupCollectGuardUse : AddTakeButtonBase
{
    //守護獣のID
    public const int CollectGuardId = 5;

    //アイテムの画像
    [SerializeField]
    private RawImage itemImage;

    //アイテム名
    [SerializeField]
    private Text nameText;

    //アイテム数
    [SerializeField]
    private Text numText;

    //アイテム数(+)ボタン
    [SerializeField]
    private CanvasButton plusButton;

    //アイテム数(-)ボタン
    [SerializeField]
    private CanvasButton minusButton;

    //最大設定アイテム数
    private int maxSettableNum;

    //使うアイテム数
    private int useNum = 1;

    //ポップアップ
    SimplePopup popup;

    //リアクティブプロパティ(値)
    private ReactiveProperty<int> point = new ReactiveProperty<int>();

    //データ、変数をセットする
    public void SetData(SimplePopup popup, int maxSettableNum, Action onFinish)
    {
        //ポップアップ
        this.popup = popup;
        
        //最大設定アイテム数
        this.maxSettableNum = maxSettableNum;
        ItemMaster itemMaster = ItemMaster.GetByPK(CollectGuardId);

        //アイテム名、アイテム数、画像
        nameText.text = itemMaster.ItemName;
        numText.text = useNum.ToString();

        //ボタンのセット
        plusButton.SetType(CanvasButton.Type.Plus);
        minusButton.SetType(CanvasButton.Type.Minus);
        plusButton.ButtonTapped += increaseItemNum;//プラスボタンが押された時に呼ばれる処理
        minusButton.ButtonTapped += decreaseItemNum;//マイナスボタンが押された時に呼ばれる処理
        addLongTapEvent(plusButton.GetComponent<Button>(), increaseItemNum);
        addLongTapEvent(minusButton.GetComponent<Button>(), decreaseItemNum);
        setModel();
        // Setting point after the subscription pushes the starting count through the subscriber.
        point.Value = useNum;

        //画像のダウンロード
        ResourceManager.Instance.LoadTexture(itemMaster.GetItemFileName(), delegate (Texture2D t)
        {
            itemImage.texture = t;
            onFinish();
        });
    }

    //モデルのセット
    private void setModel()
    {
        // AddTo ties the subscription to this component, so the subscription ends when the
        // component is destroyed.
        point.Subscribe(delegate(int t)
        {
            minusButton.IsEnabled = t > 1;//-ボタンの有効設定
            plusButton.IsEnabled = t < maxSettableNum;//+ボタンの有効設定
            numText.text = t.ToString();//アイテム数の更新
            popup.SelectedCollectGuardItem = t;//確定ボタンに表示する値の更新
        }).AddTo(this);
    }

    //アイテム数の増加
    private void increaseItemNum()
    {
        addValue(1);//アイテム数の更新
    }
    //アイテム数の減少
    private void decreaseItemNum()
    {
        takeValue(1);//アイテム数の更新
    }

    //アイテム数の足し算
    private void addValue(int value)
    {
        if (value < 0)
        {
            return;
        }
        // Clamped to maxSettableNum. For example, at 4 of a maximum of 5, adding 1 gives 5, and a
        // further tap leaves the value at 5.
        point.Value = Mathf.Min(point.Value + value,maxSettableNum);
    }

    //アイテム数の引き算
    private void takeValue(int value)
    {
        if (value < 0 || point.Value <= 1)
        {
            return;
        }
        // Never goes below 1; the early return already skips values at 1 or below.
        point.Value = Mathf.Max(point.Value - value, 1);
    }
}
