/*
 * One menu tab on a gacha-style screen. SetData, called by GachaLikeSceneBase, queues the tab's
 * textures on the scene's task queue, clones a button group and lets the subclass build its
 * buttons. It also adds a web-view button when the item has a url. Each button is placed left to
 * right by alignButton once its highlight sprite loads. The node stores the banner texture,
 * message and banner tap action that the scene shows when Activate selects it.
 */
using System;
using Donuts;
using Donuts.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class GachaLikeMenuNodeBase : MonoBehaviour {
    private const float ButtonMargin = 12f;

    [SerializeField]
    protected Image menuFrame;

    [SerializeField]
    protected Button menuButton;

    [SerializeField]
    protected GameObject buttonGroupBase;

    [SerializeField]
    protected Button buttonBase;

    [SerializeField]
    public Texture2D StatusTexture;

    protected GachaLikeSceneBase manager;
    protected GameObject buttonGroup;
    /// <summary>
    /// X offset of the next button in the group. Each placed button adds its width plus
    /// ButtonMargin, in the order the textures finish loading.
    /// </summary>
    private float nextX;
    /// <summary>
    /// Payment type of the callback currently in BannerTapped. Once it is Ticket, later affordable
    /// buttons no longer replace the banner action.
    /// </summary>
    private PaymentType bannerTapType;

    public Texture2D BannerTexture { get; protected set; }
    public string MessageText { get; protected set; }
    public PaymentType Type { get; protected set; }
    public Action BannerTapped { get; protected set; }
    public int BannerIndex { get; private set; }

    public void SetData(GachaLikeSceneBase manager, TaskQueue task, GachaLikeItem data, int index) {
        this.manager = manager;
        gameObject.SetActive(true);

        // The "_active" variant becomes the disabled sprite. It shows while menuButton is not
        // interactable, which SetActive arranges for the active tab.
        manager.SetButtonTexture(menuButton, data.MenuPath, "_active");
        menuButton.onClick.AddListener(() => manager.Activate(this));

        BannerIndex = index;
        // Each node gets its own copy of the template group, placed beside it. SetActive shows the
        // copy only for the active tab.
        buttonGroup = Instantiate(buttonGroupBase) as GameObject;
        buttonGroup.transform.SetParent(buttonGroupBase.transform.parent, false);
        createButtons(task, data);

        // An empty url means no web-view button.
        if (data.url != string.Empty) {
            var webViewButton = Instantiate(buttonBase) as Button;
            // No disabled variant is loaded here. alignButton activates and places the button once
            // its highlight sprite has loaded.
            manager.SetButtonTextureFromResources(webViewButton, data.WebViewButtonPath, callback: alignButton);
            webViewButton.onClick.AddListener(() => SingletonMonoBehaviour<WebViewManager>.Instance.Open(data.url));
        }

        task.EnqueueLoadTexture(data.BannerPath, (tex) => {
            BannerTexture = tex;
        });

        MessageText = data.description;
    }

    protected abstract void createButtons(TaskQueue task, GachaLikeItem data);

    protected void alignButton(Button button) {
        button.gameObject.SetActive(true);
        button.image.SetNativeSize();
        button.transform.SetParent(buttonGroup.transform);
        var rectTransform = button.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(nextX, 0);
        nextX += rectTransform.sizeDelta.x + ButtonMargin;
    }

    public virtual void SetActive(bool isActive) {
        menuFrame.enabled = isActive;
        menuButton.interactable = !isActive;
        buttonGroup.gameObject.SetActive(isActive);
    }

    protected Button createButton(string buttonPath, PaymentType type, long usePoint, Action callback) {
        var button = Instantiate(buttonBase) as Button;
        manager.SetButtonTextureFromResources(button, buttonPath, "_invalid", alignButton);

        // ResourceNum must hold an entry for type, or the lookup throws. An unaffordable Coin
        // button opens the coin shortage popup, and the banner uses that popup if nothing set
        // BannerTapped earlier. Other unaffordable types are only disabled.
        if (manager.ResourceNum[type] < usePoint) {
            if (type == PaymentType.Coin) {
                button.onClick.AddListener(showCoinPurchasePopup);

                if (BannerTapped == null) {
                    BannerTapped = showCoinPurchasePopup;
                }

            } else {
                button.interactable = false;
            }

            return button;
        }


        button.onClick.AddListener(() => callback());

        // Affordable buttons take over the banner tap in creation order, so the last one wins. The
        // exception is once bannerTapType is Ticket, after which the banner action stays fixed.
        if (bannerTapType != PaymentType.Ticket) {
            BannerTapped = callback;
            bannerTapType = type;
        }

        return button;
    }

    private void showCoinPurchasePopup() {
        BasePopUp<SimplePopup>.CreateInstance((popup) => {
            popup.AddTopInformation(MessageID.GachaErrorCoinShortage);
            popup.AddButton(CanvasButton.Type.Yes, () => SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.CoinPurchase), CanvasButton.Type.No);

            // The invite banner image is added only when a path is stored in the session.
            string path = SingletonBase<Player>.Instance.GetSession<string>(SessionKey.InviteBannerPath);
            if (path != null) {
                popup.AddImage(path, () => SingletonMonoBehaviour<WebViewManager>.Instance.Open(WebViewID.Invite));
            }
        }, PopUpAlphaType.Light);
    }
}
