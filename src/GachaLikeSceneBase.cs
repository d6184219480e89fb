/*
 * Base for gacha-style sub scenes that list menu tabs and show the selected tab's banner, status
 * count and message. initialize records the player's coin count, wires the shared navigation
 * buttons and creates one menu node per item. It then queues the first selection behind every
 * texture load those nodes queued on initTask. The texture helpers queue their loads on the same
 * initTask, so they run one after another. Activate switches the visible tab and rebinds the
 * banner.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class GachaLikeSceneBase : SubSceneBase {
    [SerializeField]
    protected Texture2D generalTexture;

    [SerializeField]
    protected TextAsset generalJson;

    [SerializeField]
    protected Button banner;

    [SerializeField]
    protected GachaLikeMenuNodeBase listBase;

    [SerializeField]
    protected RawImage statusFrame;

    [SerializeField]
    protected Text statusNumber;

    [SerializeField]
    protected Button coinButton;

    [SerializeField]
    protected Button mypageButton;

    [SerializeField]
    protected Button backButton;

    [SerializeField]
    protected MessageBar messageBar;

    protected List<GachaLikeMenuNodeBase> menuNodes;
    /// <summary>
    /// Count per payment type, used by nodes to decide affordability and shown by Activate.
    /// initialize adds only Coin.
    /// </summary>
    public Dictionary<PaymentType, long> ResourceNum = new Dictionary<PaymentType, long>();
    protected int selectedBannerIndex;

    protected override bool isOldDesign { get { return false; } }

    protected void initialize(GachaLikeItem[] items, int firstSelectIndex = 0) {
        // Add throws on a duplicate key, so initialize can run only once per scene instance.
        ResourceNum.Add(PaymentType.Coin, SingletonBase<Player>.Instance.UserStatus.coin);

        coinButton.AddTapSE();
        coinButton.onClick.AddListener(() => SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.CoinPurchase));

        mypageButton.AddTapSE();
        mypageButton.onClick.AddListener(() => SingletonMonoBehaviour<SceneManager>.Instance.LoadScene(Scene.MyPage));

        backButton.AddCancelSE();
        backButton.onClick.AddListener(() => SingletonMonoBehaviour<SceneManager>.Instance.Back());
        messageBar.SetWidth();

        // The Select lambda captures i and increments it for each item, which gives every node its
        // index. ToList makes this run immediately and in order.
        int i = 0;
        menuNodes = items.Select((g) => {
            var menuNode = Instantiate(listBase) as GachaLikeMenuNodeBase;
            menuNode.SetData(this, initTask, g, i++);
            menuNode.transform.SetParent(listBase.transform.parent);
            return menuNode;
        }).ToList();

        // Queued after the nodes' loads, so banner textures are set before the first Activate. An
        // out-of-range index falls back to 0, which still needs at least one item.
        initTask.Enqueue(() => {
            if (firstSelectIndex >= menuNodes.Count) {
                firstSelectIndex = 0;
            }

            Activate(menuNodes[firstSelectIndex]);
            // Plain Enqueue steps advance the queue themselves, as loadSprite's callback does.
            initTask.Next();
        });
    }

    public void SetButtonTexture(Button button, string path, string disabledSuffix = null, System.Action<Button> callback = null) {
        initTask.EnqueueLoadTexture(path, (tex) => button.image.sprite = tex.ToSprite());

        if (disabledSuffix != null) {
            // Inserts the suffix before the first '.', so "menu/tab.png" with "_active" becomes
            // "menu/tab_active.png". The path must contain a dot.
            initTask.EnqueueLoadTexture(path.Insert(path.IndexOf("."), disabledSuffix), (tex) => {
                var spriteStateDisabled = tex.ToSprite();
                button.ChangeSpriteState(disabledSprite: spriteStateDisabled);
            });
        }

        // The callback runs in the last load queued for this button, after its other sprites are
        // set.
        initTask.EnqueueLoadTexture(path.Insert(path.IndexOf("."), "_on"), (tex) => {
            var spriteStateDisabled = tex.ToSprite();
            button.ChangeSpriteState(highlightedSprite: spriteStateDisabled);

            if (callback != null) {
                callback(button);
            }
        });

        button.AddTapSE();
    }

    public void SetButtonTextureFromResources(Button button, string path, string disabledSuffix = null, System.Action<Button> callback = null) {
        // Turns an asset path into a Resources path under Gacha/ with the .png removed, so
        // "btn/coin.png" becomes "Gacha/btn/coin".
        path = "Gacha/" + path.Replace(".png", string.Empty);
        loadSprite(path, (s) => button.image.sprite = s);

        if (disabledSuffix != null) {
            loadSprite(path + disabledSuffix, (s) => {
                button.ChangeSpriteState(disabledSprite: s);
            });
        }

        loadSprite(path + "_on", (s) => {
            button.ChangeSpriteState(highlightedSprite: s);

            if (callback != null) {
                callback(button);
            }
        });

        button.AddTapSE();
    }


    private void loadSprite(string path, System.Action<Sprite> callback) {
        // Wraps the Resources load in a queue step that calls Next only after the sprite arrives,
        // keeping loads one at a time.
        initTask.Enqueue(() => SingletonMonoBehaviour<ResourceManager>.Instance.LoadFromResources<Sprite>(path, (s) => {
            callback(s);
            initTask.Next();
        }));
    }

    public void Activate(GachaLikeMenuNodeBase node) {
        // Only the given node becomes active. The others hide their button groups and re-enable
        // their menu buttons.
        menuNodes.ForEach((n) => n.SetActive(n == node));

        statusFrame.texture = node.StatusTexture;
        // Throws if ResourceNum has no entry for the node's Type.
        statusNumber.text = ResourceNum[node.Type].ToString();

        messageBar.UpdateText(node.MessageText);
        selectedBannerIndex = node.BannerIndex;
        ((RawImage)banner.targetGraphic).texture = node.BannerTexture;

        // Removing the old listeners leaves one banner handler after each Activate. BannerTapped
        // is read at tap time, and null makes the tap do nothing.
        banner.onClick.RemoveAllListeners();
        banner.onClick.AddListener(() => {
            if (node.BannerTapped != null) {
                node.BannerTapped();
            }
        });
    }
}
