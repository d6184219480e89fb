/*
 * Main group lesson screen. It reads the base card from the session and the partners from the load
 * parameter, then queues the shared status bar and buttons, the idol and partner panels, and a
 * step that disables the start button. Panels call UpdatePartner when partners change, and
 * LoadSubSceneWithParameter when they open a picker. A tap on the start button runs a chain of
 * checks: enough money, then a confirmation for rare partners, then a confirmation for a partner
 * with the same card. After that, showResult sends the request and moves to the result screen.
 */
using System;
using System.Linq;
using UnityEngine;

using Donuts;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// グループ強化：シーン関連はここ管理
/// </summary>
public class GroupLessonManager : GroupLessonBase
{
    #region 本家UnityEditor表示用

    // 今回は強化ようのコマンドがある
    [SerializeField]
    private CommonLessonManager commonManager;

    [SerializeField]
    private IdolPanel idolPanel;

    [SerializeField]
    private PartnersPanel partnersPanel;

    #endregion

    protected override Title title
    {
        get { return Title.GroupLesson; }
    }
    // 強化キャラは1体 その子要素としてパートナーキャラ増減方式
    // お送りするのはパートナーで（限界を超えないようサーバーサイドチェックのみで良いかも）
    // もらうのはUserCard1体（パートナーはなしで）

    private UserCard baseCard; // メインキャラ

    void Start()
    {
        // 強化対象キャラ
        baseCard = getBaseCard();

        // パートナーキャラ
        var partners = getPartners();

        var loadParameter = SceneManager.Instance.LoadParameter as GroupLessonLoadParameter;
        // 戻ってきた時は表示する（相対的に大丈夫そうな今なら）
        var showCard = loadParameter != null && loadParameter.ShowPopup ? baseCard : null;

        // 限界だったら強化対象なしに
        if (baseCard != null && baseCard.level == baseCard.Master.MaxLevel)
        {
            // A card at max level counts as no target, so the cost becomes 0 and the start button
            // is disabled.
            baseCard = null;
        }

        // ステータスバー
        commonManager.SetGroupLessonStatusBar(initTask, calculateCost(baseCard, partners));

		// シーン遷移管理
		commonManager.OnLessonStart += onTapStartLesson;

        // ボタン ※初期化時非表示
        commonManager.SetButton(initTask);

        // This is queued after SetButton, so LessonStartButton already exists when it runs. The
        // step has to call Next itself so the queue moves on.
        initTask.Enqueue(
            () =>
            {
                if (baseCard == null || partners.Length == 0)
                {
                    // This disable is also what lets the later lesson handlers rely on baseCard
                    // being non-null.
                    commonManager.LessonStartButton.Disable();
                }

                // 終了
                initTask.Next();
            });

        // 対象アイドル ※非表示
        idolPanel.Initialize(this, initTask, baseCard);


        // パートナー　※非表示
        partnersPanel.Initialize(this, initTask, partners);

		// シーンの読み込み
		startTask(
			() =>
            {
                // 戻ってきた時はポップアップ表示
                if (showCard != null)
                {
                    BasePopUp<IdolDetailPopup>.CreateInstance(
                        popup =>
                        {
                            popup.Manager.SetUserCard(showCard, popup.Show, false);
                        });
                }
            }
		);
    }

    public void UpdatePartner()
    {
        // Called when the partner panel changes. It recomputes the cost from the panel's current
        // partners, not from the load parameter.
        var partners = partnersPanel.GetPartners();

        // 合成費の計算
        var cost = calculateCost(baseCard, partners);

        commonManager.Bar.ChangeValue(StatusItem.Type.TotalLessonG, cost);

        if (partners.Length == 0)
        {
            commonManager.LessonStartButton.Disable();
        }
    }

    public void LoadSubSceneWithParameter(SubScene scene)
    {
        // The current partners go into both the back parameter and the load parameter, so the
        // picker gets them and a return here still finds them through getPartners.
        var param = new GroupLessonLoadParameter(partnersPanel.GetPartners());

        SceneManager.Instance.ChangeBackParameter(param);
        SceneManager.Instance.LoadSubScene(scene, param);
    }

    #region 強化前からほったらかしなのでわからない

    private void onTapStartLesson()
	{
        var partners = partnersPanel.GetPartners();

		var cost = calculateCost(baseCard, partners);
        // Example: with 1500 money and a cost of 2600, the popup shows the change as 1500 to
        // -1100, and nothing is sent.
        var money = (int)Player.Instance.UserStatus.money;

        if(cost > money)
        {
		    // 所持G足りません
            BasePopUp<SimplePopup>.CreateInstance(
                popup =>
                {
                    popup.AddTopInformation(MessageID.GroupLessonErrorNoMoney);
                    popup.AddBeforeAfterArea(PopupPartBeforeAfter.Type.Gold, money, money - cost);
                    popup.AddButton(CanvasButton.Type.OK);

                });
                return;
		}

        // Partners of rarity Silver or higher need a yes before continuing; no just closes the popup.
        if(partners.Any(p => p.Master.Rarity >= Rarity.Silver))
        {
            // レア選手入ってますが
            BasePopUp<SimplePopup>.CreateInstance(
                popup =>
                {
                    popup.AddTitle(null);
                    popup.AddTopInformation(MessageID.GroupLessonWarningContainsRare);
                    popup.AddButton(CanvasButton.Type.Yes,
                        () =>
                        {
                            // レア度の高いパートナーがが含まれてる時のみ発動
                            confirmSpecialLessonAvailable(partners);
                        },
                        CanvasButton.Type.No);
                });
                return;
        }

        // No rare partners, so this goes straight to the same-card check.
        confirmSpecialLessonAvailable(partners);
    }

    private void confirmSpecialLessonAvailable(UserCard[] partners)
    {
        // パートナーに強化対象と同じキャラカードが入っているかを確認。
        if (!baseCard.Master.IsSpecial
            && partners.Any(p => p.cardId == baseCard.cardId))
        {
            BasePopUp<SimplePopup>.CreateInstance(
                popup =>
                {
                    popup.AddTitle(null);
                    popup.AddTopInformation(MessageID.GroupLessonWarningContainsSpecialLessonAvailable);
                    popup.AddButton(CanvasButton.Type.Yes, () => showResult(partners), CanvasButton.Type.No);
                }
            );
        }
        else
        {
            showResult(partners);
        }
    }

    private void showResult(UserCard[] partners)
    {
        // The server receives the base userCardId and the partner userCardIds. The partner ids are
        // also used to remove those cards locally afterwards.
        long[] partnerIds = partners.Select(c => c.userCardId).ToArray();

        var request = ApiClient.Instance.MakeRequest<ResGroupLessonResult>(
            new Donuts.Network.StringParam<long>("baseUserCardId", baseCard.userCardId),
            new Donuts.Network.ListParam<long>("useUserCardId", partnerIds)
        );

        request.OnSuccess +=
            res =>
            {
                // ステータス（必ず）
                Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);

                // 変更前のスコアを保存しておく
                var originalScore = new UserCard();
                // The snapshot must be taken before res.userCard is copied over baseCard. baseCard
                // is the object taken from Player.Instance.UserCardList, so the next copy updates
                // that entry in place.
                Copier.CopyProperty(baseCard, originalScore);

                // 強化カード（必ず）
                Copier.CopyProperty(res.userCard, baseCard);

                // 消費カード
                Player.Instance.RemoveCards(partnerIds);

                // 結果レポートへ
                var param = new GroupLessonResultLoadParameter(originalScore, baseCard, partners, res);

                // The result screen gets the before and after states of the card, the partners
                // used, and the raw response.
                SceneManager.Instance.LoadSubScene(SubScene.GroupLessonResult, param);
            };

        StartCoroutine(request.Connect());
    }

    #endregion
}
