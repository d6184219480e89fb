/*
 * Builds a popup by stacking prefab parts vertically. Each Add method queues a step that
 * instantiates a part under the main panel and configures it. When the step finishes, the part is
 * shifted down to the running offset, the panel grows by the part's height plus a margin, and the
 * queue advances. Steps run one at a time in the order they were added; the queue starts a frame
 * after initialization, with Show queued behind the parts added by then. Input fields are
 * collected so their texts can be read back, and they toggle the first button of the button part.
 */
using UnityEngine;
using Jigbox;
using System;
using System.Linq;
using System.Collections.Generic;

public class SimplePopup : BasePopUp<SimplePopup>
{
    /// <summary>
    /// Vertical gap added after each part, and also the extra height per line break in top
    /// information text.
    /// </summary>
    const int ComponentMarginY = 20;

    CanvasButton[] buttons;

    /// <summary>
    /// Top offset for the next part; it starts at -80 and drops by each part's height plus the
    /// margin, e.g. a 100-high part moves it from -80 to -200.
    /// </summary>
    float nextShowY = -80f;

    List<InputFieldEvent> inputFields = new List<InputFieldEvent>();
    TaskQueue task = new TaskQueue();


    protected override void initialize()
    {
        var closeButton = getChild<UnityEngine.UI.Button>("CloseArea");
        closeButton.onClick.AddListener(Hide);
        closeButton.AddCancelSE();

        setCloseButton(false);

        // policyview対策
        StartCoroutine(GameUtility.WaitFrame(() => {
            // Started one frame after initialize, with Show behind every step enqueued by then, so
            // the popup appears only after those parts are built.
            task.Enqueue(Show);
            task.Start();
            return;
        }, 1));
    }

    /// <summary>
    /// Each part is one queued step. The configurator must call the supplied action when it is
    /// done, because that action positions the part, grows the panel and calls task.Next; a step
    /// that never calls it holds back every later step and Show.
    /// </summary>
    void addComponent(string name, Action<GameObject, Action> callback)
    {
        task.Enqueue(() => {
            ResourceManager.Instance.InstantiatePrefab("Popup/Parts/" + name, obj => {
                obj.transform.SetParent(main.transform, false);
                callback(obj, () => {
                    // The part moves by the offset as it stood before its own height is added, so
                    // an offset of -80 and a height of 60 put this part at -80 and the next one at
                    // -160.
                    obj.transform.AddPositionY(nextShowY);
                    addPopupSize(obj.GetComponent<RectTransform>().sizeDelta.y + ComponentMarginY);

                    task.Next();
                });
            });
        });
    }

    void addPopupSize(float height)
    {
        // The next-part offset and the main panel height change by the same amount, which keeps
        // the stacked parts inside the panel.
        nextShowY -= height;
        addGUISize(main, new Vector2(0, height));
    }

    void addGUISize(GameObject target, Vector2 size)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        rectTransform.sizeDelta += size;
    }

    public string[] InputTexts
    {
        // Texts of the collected fields, in the order they were added to the list.
        get { return inputFields.Select(f => f.text).ToArray(); }
    }

    /// <summary>
    /// タイトルを表示する
    /// </summary>
    /// <param name="sprite"></param>
    public void AddTitle(Sprite sprite = null)
    {
        //Frameする
        main.transform.Find("FrameWithTitle").gameObject.SetActive(true);
        main.transform.Find("Frame").gameObject.SetActive(false);
        // Runs immediately rather than through the queue, so these 40 units also shift every part
        // whose step has not run yet.
        addPopupSize(40);

        var title = getChild<UnityEngine.UI.Image>("Title");
        title.gameObject.SetActive(true);
        // Without a sprite, the image already set on the title is kept.
        if (sprite != null)
        {
            title.sprite = sprite;
            title.SetNativeSize();
        }
    }

    /// <summary>
    /// 上部の説明文を表示する
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="param"></param>
    public void AddTopInformation(MessageID messageId, params object[] param)
    {
        AddTopInformation(MessageManager.GetMessage(messageId, param));
    }

    public void AddTopInformation(string message, HelpID helpId = HelpID.None)
    {
        addComponent("TopInfoPanel", (obj, onFinish) => {
            if (helpId != HelpID.None)
            {
                var button = obj.transform.Find("HintButton");
                button.gameObject.SetActive(true);
                var hint = button.GetComponent<UnityEngine.UI.Button>();
                hint.onClick.AddListener(() => WebViewManager.Instance.OpenHelp(helpId));
            }

            var text = obj.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
            text.text = message;
            // Grows the part by the margin for each line break before its height is read, e.g. a
            // message with two '\n' adds 40 units.
            addGUISize(obj, new Vector2(0, message.Count(c => c == '\n') * ComponentMarginY));

            onFinish();
        });
    }

    /// <summary>
    /// 名前などの入力欄を表示する
    /// </summary>
    /// <param name="text"></param>
    public void AddInputField(string text, bool isInteractable = true, int maxLength = 30, bool isMultiLine = true)
    {
        addComponent("InputArea", (obj, onFinish) => {
            var counter = obj.transform.Find("Counter/Text").GetComponent<UnityEngine.UI.Text>();
            var inputField = obj.GetComponentInChildren<InputFieldEvent>();
            inputField.characterLimit = maxLength;
            inputField.interactable = isInteractable;

            // The button array is still null unless a button part's step has already run; until
            // then only the counter changes.
            updateInputText(counter, text, maxLength);
            inputField.Initialize(text);
            inputField.onEndEdit.AddListener((finishVal) => {
                updateInputText(counter, finishVal, maxLength);
                inputFields.Add(inputField);
            });

            inputField.onValueChange.AddListener((changeVal) => {
                updateInputText(counter, changeVal, maxLength);
            });

            inputFields.Add(inputField);

            // Single-line fields are centred and widened by 220, and the part is shortened by 55,
            // which also reduces the height added to the panel.
            if (!isMultiLine)
            {
                inputField.lineType = UnityEngine.UI.InputField.LineType.SingleLine;
                inputField.textComponent.alignment = TextAnchor.MiddleCenter;
                addGUISize(inputField.gameObject, new Vector2(220, 0));
                addGUISize(obj, new Vector2(0, -55f));
            }

            onFinish();
        });
    }

    void updateInputText(UnityEngine.UI.Text counter, string val, int maxLength)
    {
        // Example: "abc" with a limit of 30 shows 3/30.
        counter.text = val.Length + "/" + maxLength;
        if (buttons != null)
        {
            // The first button's enabled state follows the IsNullOrWhiteSpace check of the current
            // text.
            buttons[0].IsEnabled = !val.IsNullOrWhiteSpace();
        }
    }

    /// <summary>
    /// 下部の説明文を表示する
    /// </summary>
    /// <param name="messageId"></param>
    public void AddBottomInformation(MessageID messageId, TextAnchor alignment = TextAnchor.MiddleLeft)
    {
        AddBottomInformation(MessageManager.GetMessage(messageId), alignment);
    }

    public void AddBottomInformation(string message, TextAnchor alignment = TextAnchor.MiddleLeft)
    {
        addComponent("BottomInfoPanel", (obj, onFinish) => {
            var text = obj.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
            text.text = message;
            text.alignment = alignment;

            onFinish();
        });
    }

    /// <summary>
    /// 一番下にボタンを表示する
    /// </summary>
    public void AddButton(CanvasButton.Type buttonType1, Action callback1 = null, CanvasButton.Type buttonType2 = CanvasButton.Type.None, Action callback2 = null, bool disableButton1 = false, bool disableButton2 = false)
    {
        addComponent("Button", (obj, onFinish) => {
            // Kept so that input parts can toggle the first button; indexes 0 and 1 are both used,
            // so the prefab needs at least two CanvasButtons.
            buttons = obj.GetComponentsInChildren<CanvasButton>();
            buttons[0].SetType(buttonType1, () => {
                // A tap runs the callback and then Hide; a null callback leaves only Hide in the
                // combined delegate.
                buttons[0].ButtonTapped += callback1 + Hide;
                if (disableButton1)
                {
                    buttons[0].Disable();
                }

                // With a second type, onFinish goes to the second SetType, so the step ends once
                // that button is set up; otherwise the first button is centred, the second is
                // hidden and the step ends at once.
                if (buttonType2 != CanvasButton.Type.None)
                {
                    buttons[1].SetType(buttonType2, onFinish);
                    buttons[1].ButtonTapped += callback2 + Hide;
                    if (disableButton2)
                    {
                        buttons[1].Disable();
                    }
                }
                else
                {
                    buttons[0].transform.SetLocalPositionX(0f);
                    buttons[1].Hide();
                    onFinish();
                }
            });
        });
    }

    /// <summary>
    /// 引き継ぎ用の入力欄を表示する
    /// </summary>
    public void AddInheritInputArea()
    {
        addComponent("Inherit", (obj, onFinish) => {
            foreach (var input in obj.GetComponentsInChildren<InputFieldEvent>())
            {
                input.Initialize(string.Empty);
                inputFields.Add(input);
                input.onValueChange.AddListener((val) => {
                    // Enabled only when every collected field has text, including fields from
                    // other parts; the button part's step must have run before any typing.
                    buttons[0].IsEnabled = InputTexts.All(s => s.Length > 0);
                });
            }

            onFinish();
        });
    }

    /// <summary>
    /// スキルの詳細を表示する
    /// </summary>
    public void AddSkillDetail(NetworkModel.UserCard card)
    {
        addComponent("SkillDetail", (obj, onFinish) => {
            obj.GetComponent<PopupPartSkillDetail>().SetData(card);
            onFinish();
        });
    }

    /// <summary>
    /// アイテム一覧を表示する
    /// </summary>
    public void AddItemList(ItemEffectType effectType)
    {
        // Recovery items of the requested effect type.
        var masterList = MasterBase<ItemMaster>.FindAll(m =>
            m.ItemCategory == (int)ItemCategory.Recovery
            && m.EffectType == (int)effectType);

        var dataList = new List<ItemMaster>();
        foreach (var data in masterList)
        {
            // Items with ids above _5 are listed only when the player's count of them is nonzero;
            // the others are always listed.
            if (data.ItemId > (int)ItemID._5)
            {
                if (data.GetPlayerItemIdNum() != 0)
                {
                    dataList.Add(data);
                }
            }
            else
            {
                dataList.Add(data);
            }
        }

        // The list manager receives onFinish and this popup, so it ends the step itself.
        addComponent("PopupItemListManager", (obj, onFinish) =>
            obj.GetComponent<PopupItemListManager>()
                .MakeList(dataList.Select(c => new PopupItemListData(c)).ToList(), onFinish, this));
    }

    public void AddItemUseConfirmArea(ItemMaster data, long itemNum, long gaugeParam)
    {
        // Like the other parts that take onFinish, the component decides when this step ends.
        addComponent("ItemUseConfirmPopup", (obj, onFinish) => {
            obj.GetComponent<PopupItemUseConfirm>().SetData(data, itemNum, gaugeParam, onFinish);
        });
    }

    /// <summary>
    /// 売却確認を表示する
    /// </summary>
    /// <param name="sellPriceGold"></param>
    /// <param name="playerGold"></param>
    public void AddSingleSellConfirmArea(int sellPriceGold, int playerGold)
    {
        addComponent("SingleSellConfirm", (obj, onFinish) => {
            obj.GetComponent<PopupSingleSellConfirm>().SetData(sellPriceGold, playerGold);
            onFinish();
        });
    }

    /// <summary>
    /// アイドル所持数を出す
    /// </summary>
    /// <param name="targetType"></param>
    /// <param name="selectedIdolNum"></param>
    public void AddBelongingIdolOverArea(PopupBelongingIdolOver.Type targetType, int selectedIdolNum)
    {
        addComponent("BelongingIdolOver", (obj, onFinish) => {
            obj.GetComponent<PopupBelongingIdolOver>().SetData(targetType, selectedIdolNum);
            onFinish();
        });
    }

    public void AddShopPurchaseConfirmArea(ShopItemDetailMaster master, long coin)
    {
        addComponent("ShopPurchaseConfirm", (obj, onFinish) => {
            obj.GetComponent<PopupShopPurchaseConfirm>().SetData(master, coin, onFinish);
        });
    }

    public void AddBeforeAfterArea(PopupPartBeforeAfter.Type type, long beforeNum, long afterNum)
    {
        addComponent("BeforeAfterPanel", (obj, onFinish) => {
            obj.GetComponent<PopupPartBeforeAfter>().SetData(type, beforeNum, afterNum);
            onFinish();
        });
    }

    public void AddImage(string filePath, Action onTap = null)
    {
        addComponent("Image", (obj, onFinish) => {
            ResourceManager.Instance.LoadTexture(filePath, tex => {
                var image = obj.GetComponent<UnityEngine.UI.RawImage>();
                image.texture = tex;
                image.SetNativeSize();
                if (onTap != null)
                {
                    // Wired only when onTap is given; each click then calls it.
                    obj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => onTap());
                }
                onFinish();
            });
        });
    }

    public static void OkMessageWindow(MessageID messageId, Action action = null)
    {
        OkMessageWindow(MessageManager.GetMessage(messageId), action);
    }

    public static void OkMessageWindow(string message, Action action = null)
    {
        // One top message and an OK button whose tap hides the popup; the given action is added to
        // OnClose.
        BasePopUp<SimplePopup>.CreateInstance(popup => {
            popup.AddTopInformation(message);
            popup.AddButton(CanvasButton.Type.OK);
            popup.OnClose += action;
        });
    }

    public void AddMultiSellArea(string idol, int sellGold)
    {
        addComponent("MultiSellPanel", (obj, onFinish) =>
        {
            obj.GetComponent<PopupPartMultiSell>().SetData(idol, sellGold);
            onFinish();
        });
    }

    public long SelectedProduceItem { get; set; }
    
    public void AddItemProduceSkillDetailArea(ItemProduceCardPotentialPanel cardPotentialPanel, NetworkModel.UserCard card, NetworkModel.Potential potentialData)
    {
        addComponent("ItemProduceSkillDetail", (obj, onFinish) => {
            obj.GetComponent<PopupItemProduceSkillDetail>().SetData(cardPotentialPanel, card, potentialData, onFinish);
        });
    }
    
    public void AddItemProduceUseItemArea(NetworkModel.UserCard card, NetworkModel.Potential potentialData, ItemMaster itemMaster, int useNum = 1, bool isSelectPopup = true)
    {
        addComponent("ItemProduceUseItem", (obj, onFinish) => {
            obj.GetComponent<PopupItemProduceUseItem>().SetData(this, card, potentialData, itemMaster, useNum, isSelectPopup, onFinish);
        });
    }

    public long SelectedCollectGuardItem { get; set; }

    public void AddCollectItemInfoArea(NetworkModel.UserCollectionItem userCollectionItem)
    {
        addComponent("CollectItemInformation", (obj, onFinish) => {
            obj.GetComponent<PopupCollectItemInfomation>().SetData(userCollectionItem, onFinish);
        });
    }

    public void AddCollectGuardUseArea(int maxSettableNum)
    {
        addComponent("CollectGuardUse", (obj, onFinish) => {
            obj.GetComponent<PopupCollectGuardUse>().SetData(this, maxSettableNum, onFinish);
        });
    }

    public void AddLoginBonusArea(NetworkModel.LoginBonus loginBonus)
    {
        addComponent("LoginBonus", (obj, onFinish) => {
            obj.GetComponent<PopupLoginBonus>().SetData(loginBonus, onFinish);
        });
    }

    public static void CreateRecoveryItemListWindow(GaugeManager.Type type)
    {
        var isStamina = type == GaugeManager.Type.Stamina;
        var player = Player.Instance;

        var effectType = isStamina ? ItemEffectType.Stamina : ItemEffectType.Charisma;
        // The remaining time is split into hours and minutes; TimeSpan.Hours leaves out whole
        // days, e.g. 90000 seconds is 1 day and 1 hour, so hours is 1.
        var restSpan = TimeSpan.FromSeconds(player.GetRestRecoveryTime(type));
        var hours = restSpan.Hours;
        var minutes = restSpan.Minutes;
        var recoveryTime = isStamina ? player.StaminaRecoverySecond : player.CharismaRecoverySecond;
        // Only the minutes component of the recovery seconds is passed, e.g. 300 gives 5 while
        // 3600 gives 0.
        var time = TimeSpan.FromSeconds(recoveryTime).Minutes;

        var messageId = isStamina ? MessageID.R70022 : MessageID.C10502;
        var message = MessageManager.GetMessage(messageId, time, hours, minutes);

        var helpId = isStamina ? HelpID.Stamina : HelpID.Charisma;

        CreateInstance(popup => {
            popup.AddTopInformation(message.ToRed(RedType.OnlyLast), helpId);
            popup.AddItemList(effectType);
        });
    }
}
