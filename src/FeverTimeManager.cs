/*
 * Runs the slot and fever-time phase of a spot. SetData loads three slot textures and shows the
 * user's stored icons. UpdateSlotIconImage and CheckFeverTime share userIconDataList, and fever
 * time is granted only when every slot holds a non-zero icon. SetFeverTimeCorrespond must run
 * before StartFeverTime: it sets the timer length, requests the icon table and raises
 * isResSuccess, which the waitCorrespond coroutine polls before spawning weighted-random action
 * icons. Each icon's callback adds its value to a running total and spawns a replacement. When
 * FeverTimer runs out it calls FinishFeverTime, which sends the totals and shows a result popup
 * that resets them on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using Donuts.Datas;
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using UniRx;

/// <summary>
/// スポットのフィーバータイムの機能を担うクラス
/// </summary>
public class FeverTimeManager : MonoBehaviour
{
    /// <summary>
    /// 属性を管理するスロット種類
    /// </summary>
    public enum SlotType
    {
        /// <summary>
        /// りんご
        /// </summary>
        None,

        /// <summary>
        /// 白ファン
        /// </summary>
        Seven,

        /// <summary>
        /// 青ファン
        /// </summary>
        SingleNote,

        /// <summary>
        /// ピンクファン
        /// </summary>
        DualNotes
    }

    /// <summary>
    /// フィーバーアイコンの最大枚数
    /// </summary>
    private const int MaxIconCounter = 3;

    /// <summary>
    /// アイコン属性スロット用のフレーム（スプライトアニメを含む）
    /// </summary>
    [SerializeField]
    private GameObject slotFrame;

    /// <summary>
    /// アイコン属性スロットのRawImage配列
    /// </summary>
    [SerializeField]
    private RawImage[] slots;

    /// <summary>
    /// スポット状況のオブジェクトを管理するクラス
    /// </summary>
    [SerializeField]
    private ScoutSpotStatus scoutSpotStatus;

    /// <summary>
    /// フィーバーアイコン取得アニメーションのオブジェクト
    /// </summary>
    [SerializeField]
    private SsSprite getIconAnim;

    /// <summary>
    /// フィーバータイムのタイマーを管理するクラス
    /// </summary>
    [SerializeField]
    private FeverTimer feverTimer;

    /// <summary>
    /// SEの再生やフェーバータイムの演出などアニメーション関連の機能を管理するクラス
    /// </summary>
    [SerializeField]
    private ScoutAnimationOrderManager animManager;

    /// <summary>
    /// スポットの機能を管理するクラス
    /// </summary>
    private ScoutManager scoutManager;

    /// <summary>
    /// スポットで使用するModel
    /// </summary>
    private ResScoutMain resMain;

    /// <summary>
    /// フィーバーのタイプ
    /// </summary>
    private FeverType type;

    /// <summary>
    /// フィーバータイムのアクションアイコン取得通信を管理するModel
    /// </summary>
    private ResFeverTimeStart resFeverTimeStart;

    /// <summary>
    /// フィーバータイムのアクションアイコンの出現確率を加算した値
    /// </summary>
    private long totalRate;

    /// <summary>
    /// フィーバータイムの経験値を管理するパラメータ
    /// </summary>
    private long totalExp;

    /// <summary>
    /// フィーバータイムの初期所持金を管理するパラメータ
    /// </summary>
    private long totalMoney;

    /// <summary>
    /// フィーバータイムのスタミナ回復値を管理するパラメータ
    /// </summary>
    private long totalSp;

    /// <summary>
    /// フィーバータイムのコミュ力回復値を管理するパラメータ
    /// </summary>
    private long totalCp;

    /// <summary>
    /// フィーバータイムのフレンドポイントを管理するパラメータ
    /// </summary>
    private long totalFriendPoint;

    /// <summary>
    /// 属性画像を格納するスロットDictionary
    /// </summary>
    private Dictionary<SlotType, Texture> slotDict = new Dictionary<SlotType, Texture>();

    /// <summary>
    /// 属性画像を格納するスロット用リスト(Texture)
    /// </summary>
    private List<Texture> slotIconTextureList = new List<Texture>();

    /// <summary>
    /// ユーザーのアイコンデータを属性スロットナンバーと一緒に格納するリスト
    /// </summary>
    private List<long> userIconDataList = new List<long>();

    /// <summary>
    /// ユーザーデータを格納するリスト
    /// </summary>
    private List<NetworkModel.IconData> datas = new List<NetworkModel.IconData>();

    /// <summary>
    /// アクションアイコンのGameObjectを格納するリスト
    /// </summary>
    private List<GameObject> actionIconList = new List<GameObject>();

    /// <summary>
    /// アイテムの辞書（キーにアイテムのマスタID、値にアイテムの個数）
    /// </summary>
    private Dictionary<long, long> itemDict = new Dictionary<long, long>();

    /// <summary>
    /// 判定が通信成功になった場合に処理を抜けるための変数
    /// </summary>
    private bool isResSuccess;

    /// <summary>
    /// アイコン取得状態を設定するプロパティ
    /// </summary>
    public long ActionIconType { get; private set; }

    /// <summary>
    /// 属性スロットのナンバーを管理するプロパティ
    /// </summary>
    public long SlotNo { get; private set; }

    /// <summary>
    /// スロットのアイコン演出用のプロパティ（外部から値を設定できる）
    /// </summary>
    public SsSprite SlotIconAnim { get; set; }

    /// <summary>
    /// スロットのフレームRawImageプロパティ
    /// 外部のscoutAnimationOrderManagerで使用
    /// </summary>
    public RawImage[] SlotIcons
    {
        // Returns the serialized array itself rather than a copy, so a caller that changes an
        // element changes the slot shown here.
        get
        {
            return this.slots;
        }
    }

    /// <summary>
    /// フィーバータイムの初期設定を行うメソッド
    /// </summary>
    /// <param name="manager">スポットの機能を管理するクラス</param>
    public void Initialize(ScoutManager manager)
    {
        // Must run before SetFeverTimeCorrespond and FinishFeverTime, which read the scout IDs and
        // the debug flag from this manager.
        this.scoutManager = manager;

        // Passing this lets the timer call FinishFeverTime when its countdown ends; the timer also
        // moves itself up and hides itself here.
        this.feverTimer.Initialize(this);
    }

    /// <summary>
    /// フィーバータイムに必要なデータを設定するメソッド
    /// </summary>
    /// <param name="res">スポットで使用するModel(ResScoutMain)</param>
    public void SetData(IResScout res)
    {
        // The mapping step is enqueued after the three loads because it indexes
        // slotIconTextureList, which the load callbacks fill.
        var queue = new TaskQueue();

        // Both collections are cleared first so that a repeated SetData call does not add
        // duplicate keys, which Dictionary.Add rejects with an exception.
        this.slotIconTextureList.Clear();
        this.slotDict.Clear();

        // 属性スロット用画像設定
        for (int i = 1; i <= MaxIconCounter; ++i)
        {
            // D2 pads the counter, so the files requested are action_01.png, action_02.png and
            // action_03.png.
            queue.EnqueueLoadTexture(string.Format("action_{0}.png", i.ToString("D2")), t =>
                {
                    this.slotIconTextureList.Add(t);
                });
        }

        queue.Enqueue(() =>
        {
            // SingleNote is 2 and DualNotes is 3, so subtracting 2 gives list indexes 0 and 1;
            // Seven takes index 2. None gets no entry, which is why setSlotImage handles icon 0
            // before any lookup.
            this.slotDict.Add(
                        SlotType.SingleNote, this.slotIconTextureList[(int)SlotType.SingleNote - 2]);

            this.slotDict.Add(
                SlotType.DualNotes, this.slotIconTextureList[(int)SlotType.DualNotes - 2]);

            this.slotDict.Add(
                        SlotType.Seven, this.slotIconTextureList[2]);

            // The user's stored icons are applied only after the dictionary is filled, since
            // setSlotImage looks textures up in it.
            this.UpdateSlotIconImage(
                res.UserIcon.icon1,
                res.UserIcon.icon2,
                res.UserIcon.icon3);
        });

        queue.Start();
    }

    /// <summary>
    /// 汎用化したメソッド
    /// 属性画像を変更するメソッド
    /// </summary>
    /// <param name="icon1">属性のアイコン１枚目</param>
    /// <param name="icon2">属性のアイコン２枚目</param>
    /// <param name="icon3">属性のアイコン３枚目</param>
    public void UpdateSlotIconImage(long icon1, long icon2, long icon3)
    {
        // The list is rebuilt on each call and is what CheckFeverTime counts, so the fever check
        // matches the icons last shown.
        this.userIconDataList.Clear();
        this.userIconDataList.Add(icon1);
        this.userIconDataList.Add(icon2);
        this.userIconDataList.Add(icon3);

        var i = 0;

        // Slot i shows icon value i from the list, so slots must hold no more than three images.
        foreach (var iconImage in this.slots)
        {
            // Each icon value is cast to int and then to SlotType: 0 hides the slot, and 1 to 3
            // pick Seven, SingleNote or DualNotes.
            this.setSlotImage(iconImage, (int)this.userIconDataList[i]);
            i++;
        }
    }

    /// <summary>
    /// アクションアイコンの取得がスタートするレスポンスを受け取るアクションIDを判定するメソッド
    /// </summary>
    /// <param name="model">スポットのアクションレスポンスで使用するmodel</param>
    public void UpdateUserData(ResScoutCheck model)
    {
        // When the response has no action icon, ActionIconType and SlotNo keep their earlier
        // values.
        if (model.actionIcon != null)
        {
            // アクションのアイコンID
            this.ActionIconType = model.actionIcon.iconType;

            // 未取得（次回のフィーバータイムで使うので初期化するのではなく未取得なら0を入れるだけ）
            if (this.ActionIconType != 2)
            {
                // Only icon type 2 keeps the number chosen earlier by SetSlotIconNumber; any other
                // type clears it.
                this.SlotNo = 0;
            }
        }

        // With the manager's debug flag set, type 2 is forced regardless of the response,
        // including when it carried no action icon.
        if (this.scoutManager.DebugSlotIcon)
        {
            this.ActionIconType = 2;
        }
    }

    /// <summary>
    /// スロット画像をセットするメソッド
    /// </summary>
    /// <param name="slot">スロット用のRawImage</param>
    /// <param name="icon">アイコンの種類</param>
    private void setSlotImage(RawImage slot, int icon)
    {
        // Zero means an empty slot; it is checked before the dictionary lookup because no texture
        // is stored for SlotType.None.
        if (icon == 0)
        {
            slot.enabled = false;
                    return;
        }

        // A value outside 1 to 3 has no key here, and the indexer then throws
        // KeyNotFoundException.
        slot.texture = this.slotDict[(SlotType)icon];
        slot.enabled = true;
    }

    /// <summary>
    /// スロット画像ナンバーを設定する
    /// </summary>
    public void SetSlotIconNumber()
    {
        // SlotIconAnim must be assigned from outside before this runs, because getSlotIconNumber
        // reads its frames.
        this.SlotNo = this.getSlotIconNumber();
    }

    /// <summary>
    /// スロットのフレームを表示させる
    /// </summary>
    public void ShowSlot()
    {
        this.slotFrame.SetActive(true);
    }

    /// <summary>
    /// スロットのフレームを非表示にする
    /// </summary>
    public void HideSlot()
    {
        this.slotFrame.SetActive(false);
    }

    /// <summary>
    /// ユーザーの属性アイコン取得データをリセットするメソッド
    /// </summary>
    public void ResetSlotIcons()
    {
        // スロットデータリセット
        this.UpdateSlotIconImage(0, 0, 0);
    }

    /// <summary>
    /// スロット画像ナンバーをゲットする
    /// </summary>
    /// <returns>スロットのナンバー</returns>
    private int getSlotIconNumber()
    {
        // The animation's frames are split evenly across the slots and the current frame picks
        // one, giving a 1-based number. With EndFrame 29 and three slots, fig is 30 and div is 10,
        // so AnimFrame 15 yields 15 / 10 + 1 = 2.
        var fig = (int)this.SlotIconAnim.EndFrame + 1;
        var div = fig / this.slots.Length;
        var num = 1;
        // With fewer frames than slots div is 0, and slot 1 is returned instead of dividing by
        // zero.
        if (div != 0)
        {
            num = (int)this.SlotIconAnim.AnimFrame / div + 1;
        }

        return num;
    }

    /// <summary>
    /// レスポンスから得たフィーバータイムに入るかどうかを判定するメソッド
    /// </summary>
    /// <param name="resIcon">フィーバー判定を行うAPIレスポンス</param>
    /// <returns>フィーバーのタイプ</returns>
    public FeverType CheckFeverTime(ResPushIcon resIcon)
    {
        // The stored type is read later by SetFeverTimeCorrespond, so it is reset here before any
        // early return.
        this.type = FeverType.None;
        int num = 0;

        // Counts the slots that hold a non-zero icon; for icons 2, 0, 3 the count is 2.
        foreach (var icon in this.userIconDataList)
        {
            if ((int)icon == 0)
            {
                continue;
            }

            num++;
        }

        // Fever time needs every slot filled: with three slots and a count of 2 the result is
        // None, and the server's feverTime value is ignored.
        if (num < this.slots.Length)
        {
            return this.type;
        }

        // The response's integer is cast straight to FeverType.
        this.type = (FeverType)resIcon.feverTime;

        return this.type;
    }

    /// <summary>
    /// フィーバータイム演出のための処理を行うメソッド
    /// </summary>
    /// <param name="callback">フィーバータイム演出で行いたい処理（デリゲート）</param>
    public void SetFeverTimeCorrespond(Action callback)
    {
        // MiniFever runs 5 seconds and Fever 10; any other type leaves 0, so the timer's countdown
        // loop ends at its first check.
        float countTime = 0;
        if (this.type == FeverType.MiniFever)
        {
            countTime = 5;
        }
        else if (this.type == FeverType.Fever)
        {
            countTime = 10;
        }

        // The count is set before the request, so the timer text already shows it when ShowTimer
        // slides the timer in.
        this.feverTimer.SetTimeCount(countTime);

        // The request carries the scout ID, kind and event ID from the ScoutManager given to
        // Initialize.
        var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResFeverTimeStart>(new StringParam<long>("scoutId", this.scoutManager.ScoutId), new StringParam<long>("scoutKind", this.scoutManager.ScoutKindNum), new StringParam<long>("eventId", this.scoutManager.EventId));
        // On failure only a popup is shown; closing it hides the fade filter and resumes the
        // background animations. isResSuccess stays false and the callback is not called.
        request.OnError += (Error error) => {
            BasePopUp<SimplePopup>.CreateInstance(
                popup =>
                {
                    popup.OnClose += () =>
                        {
                            this.animManager.FadeFilter.gameObject.SetActive(false);
                            this.animManager.ResumeBackAnimations(null);
                        };
                },
                PopUpAlphaType.Light);
        };

        request.OnSuccess += (ResFeverTimeStart res) =>
            {
                this.resFeverTimeStart = res;
                this.feverTimer.ShowTimer();

                // アイコン取得のいろんな処理
                this.datas = resFeverTimeStart.iconData.ToList();

                // 最初にそれぞれの確率を全て加算する
                this.totalRate = 0;
                // totalRate is reset and rebuilt from this response, so each fever draws against
                // its own table; getIconDataListIndex scales its random draw by this sum.
                foreach (var data in resFeverTimeStart.iconData)
                {
                    this.totalRate += data.rate;
                }

                // Raising the flag is what lets waitCorrespond leave its polling loop; it is set
                // before the callback runs, so the callback sees the data ready.
                this.isResSuccess = true;
                if (callback != null)
                {
                    callback();
                }
            };

        // The request runs as a coroutine on this MonoBehaviour, so it stops if this object is
        // disabled or destroyed.
        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// フィーバータイムが始まったらやる処理
    /// </summary>
    public void StartFeverTime()
    {
        // The SE is started with its second argument true and is stopped in FinishFeverTime.
        SoundManager.Instance.PlaySE(SE.ScoutFever, true);

        // StartFeverTime may run before the response arrives; waitCorrespond bridges that gap.
        StartCoroutine(this.waitCorrespond());
    }

    /// <summary>
    /// 通信完了を待ってアクションアイコンを生成し、タイマーを開始するコルーチンメソッド
    /// </summary>
    /// <returns>何もしない</returns>
    private IEnumerator waitCorrespond()
    {
        // Polls once per frame until the OnSuccess handler in SetFeverTimeCorrespond raises the
        // flag.
        while (!this.isResSuccess)
        {
            yield return null;
        }

        // Three icons are spawned at first; each icon's callback spawns one more when it is
        // invoked.
        for (int i = 0; i < MaxIconCounter; ++i)
        {
            this.createIconInstance(this.datas);
        }

        this.feverTimer.StartTimer();
        // Clearing the flag makes the next fever wait for its own response rather than reuse this
        // one.
        this.isResSuccess = false;
    }

    /// <summary>
    /// アクションアイコンのインスタンスを作成して動かす
    /// </summary>
    /// <param name="iconDatas">アクションアイコンのデータを保管しているリスト</param>
    private void createIconInstance(List<NetworkModel.IconData> iconDatas)
    {
        var queue = new TaskQueue();

        int index = 0;

        // Draws again while the weighted draw returns -1, so the loop runs until some entry is
        // chosen.
        do
        {
            index = this.getIconDataListIndex(iconDatas);
        }
        while (index < 0);

        NetworkModel.IconData data = null;

        data = iconDatas[index];
        // Random.Range with ints excludes its upper bound, so the +1 makes maxValue reachable: min
        // 10 and max 20 yield 10 to 20.
        var value = UnityEngine.Random.Range((int)data.minValue, (int)data.maxValue + 1);

        Texture2D iconImage = null;
        Action callback = null;

        // Each case loads the icon's texture and builds a callback that adds value to its running
        // total, or to the timer for FeverTimeRecovery, and then spawns a replacement from
        // this.datas. The value is captured per icon, so each icon adds the amount it was created
        // with.
        switch ((FeverIconType)data.iconType)
        {
            case FeverIconType.Exp:
                queue.EnqueueLoadTexture("action_04.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.totalExp += value;
                            this.createIconInstance(this.datas);
                        };
                    });
                break;
            case FeverIconType.Money:
                queue.EnqueueLoadTexture("action_12.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.totalMoney += value;
                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            case FeverIconType.StaminaRecovery:
                queue.EnqueueLoadTexture("action_06.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.totalSp += value;
                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            case FeverIconType.CharismaRecovery:
                queue.EnqueueLoadTexture("action_05.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.totalCp += value;
                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            case FeverIconType.FriendPoint:
                queue.EnqueueLoadTexture("action_13.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.totalFriendPoint += value;
                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            case FeverIconType.FeverTimeRecovery:
                queue.EnqueueLoadTexture("action_09.png", t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            this.feverTimer.AddTime(value);
                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            case FeverIconType.Item:
                // Item texture names come from ItemMaster by item ID; amounts accumulate per item
                // ID in itemDict, which FinishFeverTime sends only when it is not empty.
                queue.EnqueueLoadTexture(ItemMaster.GetFileName(data.itemId), t =>
                    {
                        iconImage = t;

                        callback += () =>
                        {
                            if (itemDict.ContainsKey(data.itemId))
                            {
                                itemDict[data.itemId] += value;
                            }
                            else
                            {
                                itemDict.Add(data.itemId, value);
                            }

                            this.createIconInstance(this.datas);
                        };
                    });
                break;

            // For an unlisted icon type no texture is loaded and callback stays null.
            default:
                break;
        }

        // This step reads iconImage and callback, which the load callback above assigns, so it is
        // enqueued after the load.
        queue.EnqueueInstantiatePrefab<Image>("Scout/ActionIcon", icon =>
            {
                // Each spawned icon is recorded so that destroyAllAcitonIcons can remove it when
                // fever time ends.
                this.actionIconList.Add(icon.gameObject);
                icon.sprite = iconImage.ToSprite();
                // The icon is placed under the root's FilterCanvas child; false keeps its local
                // transform values instead of its world position.
                icon.transform.SetParent(transform.root.FindChild("FilterCanvas").transform, false);

                icon.GetComponent<ActionIcon>().InitializeForFever(this.animManager, data, value, callback);
            });

        queue.Start();
    }

    /// <summary>
    /// リストに格納されている出現確率から抽選して表示するアイテムを決めるメソッド
    /// </summary>
    /// <param name="iconDatas">アクションアイコンのデータを保管しているリスト</param>
    /// <returns>抽選されたデータのインデックス（該当なしは-1）</returns>
    private int getIconDataListIndex(List<NetworkModel.IconData> iconDatas)
    {
        // 総計(rate値の合計)
        float totalNumber = UnityEngine.Random.value * this.totalRate;

        // rate値をカテゴリごとに割り振る
        float totalWeight = 0;
        // Walks the cumulative rates and returns the first entry whose running sum reaches the
        // draw. With rates 50, 30, 20 and a draw of 60, the sums are 50 and then 80, so index 1 is
        // chosen.
        for (int i = 0, count = iconDatas.Count; i < count; ++i)
        {
            totalWeight += iconDatas[i].rate;
            if (totalNumber <= totalWeight)
            {
                return i;
            }
        }

        // Reached when the draw exceeds every running sum, for example with an empty list;
        // createIconInstance then draws again.
        return -1;
    }

    /// <summary>
    /// フィーバータイムを終了する前にアクションアイコンを全て破壊する
    /// </summary>
    private void destroyAllAcitonIcons()
    {
        foreach (var icon in this.actionIconList)
        {
            // Icons may already be destroyed, and Unity's overloaded null check reports those as
            // null, so they are skipped.
            if (icon != null)
            {
                Destroy(icon.gameObject);
            }
        }

        // Clearing keeps the next fever from trying to destroy stale references.
        this.actionIconList.Clear();
    }

    /// <summary>
    /// 獲得したポイントたちを初期化する
    /// </summary>
    private void resetPoints()
    {
        // Called only from the result popup's OnClose, after makeResultPopup has read the totals.
        this.totalExp = 0;
        this.totalMoney = 0;
        this.totalSp = 0;
        this.totalCp = 0;
        this.totalFriendPoint = 0;
        this.itemDict.Clear();
    }

    /// <summary>
    /// フィーバータイムが完了した時の処理
    /// </summary>
    public void FinishFeverTime()
    {
        // Stops the SE started in StartFeverTime and removes the on-screen icons before the result
        // is sent.
        SoundManager.Instance.StopSE();

        // すべてのアクションアイコンを破壊
        this.destroyAllAcitonIcons();

        // フィーバーアニメーションを停止
        this.animManager.StopFeverTimeAnimation();

        // With the debug flag set, a fixed JSON result is parsed and shown without contacting the
        // server, and the player status is not updated.
        if (this.scoutManager.DebugSlotIcon)
        {
            var c = "{\"levelUpFlg\":false,\"userStatus\":{\"level\":36,\"stamina\":882,\"charisma\":999,\"staminaRecoveryTime\":1438347125,\"charismaRecoveryTime\":1438075057,\"maxFriendNum\":19,\"exp\":80698}}";
            var m = Json.Parse<ResFeverTimeResult>(c);
            this.makeResultPopup(m);
        }
        else
        {
            // The totals are sent as they stand; they are reset only when the result popup closes,
            // so they remain available to makeResultPopup.
            var param = new DefaultParam();
            param.AddParam(new StringParam<long>("exp", this.totalExp));
            param.AddParam(new StringParam<long>("money", this.totalMoney));
            param.AddParam(new StringParam<long>("staminaRecovery", this.totalSp));
            param.AddParam(new StringParam<long>("charismaRecovery", this.totalCp));
            param.AddParam(new StringParam<long>("friendPoint", this.totalFriendPoint));

            // The item parameter is left out when no item was collected.
            if (this.itemDict.Any())
            {
                param.AddParam(new DictParam<long, long>("item", this.itemDict));
            }

            var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResFeverTimeResult>(param);

            // DoRetry is set on this request, and the popup appears only from OnSuccess.
            request.DoRetry = true;

            request.OnSuccess += (ResFeverTimeResult res) => 
                {
                    // フレンド数などのデータを更新必要なデータのみ入れるようにする
                    Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
                    // Shown after the status copy, so anything read while the popup is open sees
                    // the updated status.
                    this.makeResultPopup(res);
                };

            StartCoroutine(request.Connect());
        }
    }

    /// <summary>
    /// フィーバーの結果ポップアップを生成するメソッド
    /// </summary>
    /// <param name="res">フィーバータイムの終了リザルトを受け取るAPIレスポンス</param>
    private void makeResultPopup(ResFeverTimeResult res)
    {
        // Rows are added only for totals above zero, in the order exp, money, stamina, charisma,
        // friend points, and then one row per item ID.
        var dataList = new List<FeverTimeResultListData>();
        if (this.totalExp > 0)
        {
            var data = new FeverTimeResultListData(this.totalExp, FeverIconType.Exp);
            dataList.Add(data);
        }

        if (this.totalMoney > 0)
        {
            var data = new FeverTimeResultListData(this.totalMoney, FeverIconType.Money);
            dataList.Add(data);
        }

        if (this.totalSp > 0)
        {
            var data = new FeverTimeResultListData(this.totalSp, FeverIconType.StaminaRecovery);
            dataList.Add(data);
        }

        if (this.totalCp > 0)
        {
            var data = new FeverTimeResultListData(this.totalCp, FeverIconType.CharismaRecovery);
            dataList.Add(data);
        }

        if (this.totalFriendPoint > 0)
        {
            var data = new FeverTimeResultListData(
                            this.totalFriendPoint, FeverIconType.FriendPoint);
            dataList.Add(data);
        }

        if (this.itemDict.Any())
        {
            foreach (var elem in this.itemDict)
            {
                var data = new FeverTimeResultListData(elem.Value, FeverIconType.Item, elem.Key);
                dataList.Add(data);
            }
        }

        BasePopUp<FeverTimeResultListPopup>.CreateInstance(
            popup =>
            {
                // The list is filled when the popup shows rather than when it is created.
                popup.OnShow += () =>
                    {
                        popup.ShowList(dataList);
                    };

                popup.OnClose += () =>
                    {
                        // On close the level-up animation plays when the response flags it; then
                        // the totals are cleared for the next fever and the background animations
                        // resume.
                        if (res.levelUpFlg)
                        {
                            this.animManager.PlayLevelUpAnimation();
                        }

                        dataList.Clear();
                        this.resetPoints();
                        this.animManager.ResumeBackAnimations(null);
                    };
            },
            PopUpAlphaType.Light);
    }
}
