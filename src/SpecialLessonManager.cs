/*
 * Runs the main special lesson screen. It shows the chosen base and partner cards, the card the
 * lesson would produce and its cost, and performs the lesson. When a partner is set, Start looks
 * up the evolution result for the base and partner pair and asks the server whether that card is
 * new before building the screen. Otherwise it builds at once with an empty result panel. Starting
 * the lesson checks money and asks for confirmation, then sends the request. On success it applies
 * the returned card and status locally, moves to the result subscene and sets a back parameter
 * that opens the detail popup on return.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;

/// <summary>
/// SpecialLesson画面を管理するクラス
/// </summary>
public class SpecialLessonManager : SpecialLessonBase
{
    [SerializeField]
    private CommonLessonManager commonManager;

    [SerializeField]
    private SpecialLessonIdolPanel idolPanel;

    [SerializeField]
    private SpecialLessonIdolPanel partnerPanel;

    [SerializeField]
    private SpecialLessonResultPanel resultPanel;

    private bool isNew;

    protected override Title title { get { return Title.SpecialLesson; } }

    private void Start()
    {
        //育成対象アイドルが存在しない場合はセッションから消しておく
        //普通に存在しないパターンとしては履歴戻りからの再来があるが、
        //その時は消えていたほうが都合がいいので
        if (baseCard == null)
        {
            Player.Instance.DeleteSession(SessionKey.SpecialLessonPartner);
        }
        //特訓アイドルが存在する場合は特訓後情報取得をAPIで行う
        if (partnerCard != null)
        {
            // The pair of base cardId and partner cardId selects one evolution entry; its
            // EvolutionCardId is the card the lesson produces.
            var evo = MasterBase<EvolutionMaster>.Find(m => m.BaseCardId == baseCard.cardId && m.MaterialCardId == partnerCard.cardId);
            var resultCard = CardMaster.GetByPK(new long[] { evo.EvolutionCardId });
            // Asks the server whether the player already has the result card; isNew is kept for
            // the parameter built after the lesson.
            var req = makeSceneRequest<ResCardCheck>(new StringParam<long>("cardId", resultCard.CardId));
            req.OnSuccess += res =>
            {
                isNew = res.isNew;
                resultPanel.Initialize(initTask, resultCard, isNew);
                // setup runs only after the response, so the result panel's load is queued ahead
                // of the rest of the screen.
                setup();
            };
            StartCoroutine(req.Connect());
        }
        else
        {
            resultPanel.Initialize(initTask, null, false);
            setup();
        }
    }

    private void setup()
    {
        //ステータスバー
        commonManager.SetSpecialLessonStatusBar(initTask, calculateCost());
        commonManager.OnLessonStart += onTapStartLesson;
        //ハンバーガー
        commonManager.SetButton(initTask);

        //Start Lesson ボタンを有効化
        initTask.Enqueue(() =>
        {
            if (baseCard == null)
            {
                disablePartnerPanel();
            }
            // Start Lesson is enabled only when a partner is chosen.
            commonManager.LessonStartButton.IsEnabled = partnerCard != null;
            initTask.Next();
        });

        //情報パネル
        idolPanel.Initialize(initTask, baseCard);
        partnerPanel.Initialize(initTask, partnerCard);

        startTask(() =>
        {
            // Set when this screen is reached again through the back parameter set after a lesson;
            // the resulting card's detail popup then opens once setup is done.
            var p = SceneManager.Instance.LoadParameter as SpecialLessonLoadParameter;
            if (p != null && p.Card != null)
            {
                BasePopUp<IdolDetailPopup>.CreateInstance(popup => popup.Manager.SetUserCard(p.Card, popup.Show, p.IsNew), PopUpAlphaType.Light);
            }
        });
    }

    /// <summary>
    /// 特訓アイドルが未選択の時にPartnerPanelを押せないようにする
    /// </summary>
    private void disablePartnerPanel()
    {
        commonManager.SelectPartnerButton.IsEnabled = false;
        //onClickに触れるとボタンにもならないので
        partnerPanel.Button.enabled = false;
        partnerPanel.NoCard.color = Color.gray;
    }

    /// <summary>
    /// LessonStartボタンを押したときの処理
    /// </summary>
    private void onTapStartLesson()
    {
        int cost = calculateCost();
        int money = (int)Player.Instance.UserStatus.money;

        //お金が足りてない場合はポップアップだけ
        if (cost > money)
        {
            BasePopUp<SimplePopup>.CreateInstance(popup =>
            {
                popup.AddTopInformation(MessageID.SpecialLessonErrorNoMoney);
                // Shows gold before and after; the after value is negative here, e.g. 300 owned
                // and a cost of 500 shows -200.
                popup.AddBeforeAfterArea(PopupPartBeforeAfter.Type.Gold, money, money - cost);
                popup.AddButton(CanvasButton.Type.OK, null);
            }, PopUpAlphaType.Light);
            return;
        }

        //お金は足りている場合は開始してもいいか確認する
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle(null);
            popup.AddTopInformation(MessageID.SpecialLessonWarning);
            // Only Yes starts the request; No has no action.
            popup.AddButton(CanvasButton.Type.Yes, startLessonConnection, CanvasButton.Type.No, null);
        }, PopUpAlphaType.Light);
    }

    /// <summary>
    /// APIと通信し、特訓完了
    /// </summary>
    private void startLessonConnection()
    {
        var req = ApiClient.Instance.MakeRequest<ResSpecialLessonResult>(
            new StringParam<long>("baseUserCardId", baseCard.userCardId),
            new StringParam<long>("useUserCardId", partnerCard.userCardId));
        req.OnSuccess += res =>
        {
            // Built first, while baseCard still holds its data from before the lesson.
            var p = new SpecialLessonResultLoadParameter(baseCard.Master, res.userCard);

            // Carries the base card's lock state over to the resulting card.
            res.userCard.Locked = baseCard.Locked;
            Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
            baseCard.ClearCache();
            // The server's card is copied into the existing baseCard object, so that object now
            // holds the lesson result.
            Copier.CopyProperty(res.userCard, baseCard);
            // The partner card is used up by the lesson and removed from the player's list.
            Player.Instance.RemoveCard(partnerCard);
            if (res.userCardPotential != null)
            {
                Player.Instance.AddCardPotentials(new UserCardPotential[] { res.userCardPotential });
            }

            //特訓の結果IDolDetailPopopに飛ばす為のパラメータ
            var param = new SpecialLessonLoadParameter(res.userCard, isNew);
            //resultページでStartLessonした時こっちのページに飛ばす
            SceneManager.Instance.ChangeBackParameter(param);
            SceneManager.Instance.LoadSubScene(SubScene.SpecialLessonResult, p, false, false);
        };
        StartCoroutine(req.Connect());
    }

}
