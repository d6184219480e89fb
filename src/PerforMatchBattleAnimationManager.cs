/*
 * Plays one round of a team battle as an animation, then moves on to the next round or to the
 * result screen. Start reads the load parameters and sets up both battlers, the header and the
 * battle phases through the shared initTask queue. It chains the phases so that each phase's Next
 * or OnSkip event activates the following phase and plays or skips it. The final phase's Finish
 * calls endScene. Update turns a mouse press into a skip of the current phase, and the phase
 * handlers keep currentPhase up to date.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Donuts;
using NetworkModel;
using Donuts.Network;

public class PerforMatchBattleAnimationManager : PerforMatchSubSceneBase
{
    /// <summary>
    /// Set in Start only when the scene's load parameter has this type; TeamBattleFight and
    /// endScene both read it.
    /// </summary>
    private PerforMatchAfterBattleLoadParameters param;

    public NetworkModel.ResTeamBattleFight TeamBattleFight
    {
        get { return param.ResTeamBattleFight; }
    }

    /// <summary>
    /// バトルフェイズのリスト
    /// </summary>
    [SerializeField]
    private List<PerforMatchBattlePhase> battlePhaseList;

    /// <summary>
    /// バトルシーンが終了したら削除するオブジェクトのリスト
    /// </summary>
    [SerializeField]
    private List<GameObject> destroyRequiredObjects;

    /// <summary>
    /// 現在のバトルフェイズ
    /// </summary>
    private PerforMatchBattlePhase currentPhase;

    /// <summary>
    /// 自チーム
    /// </summary>
    [SerializeField]
    private PerforMatchBattler battlePlayer;

    public PerforMatchBattler BattlePlayer
    {
        get { return battlePlayer; }
    }

    /// <summary>
    /// 対戦相手
    /// </summary>
    [SerializeField]
    private PerforMatchBattler battleRival;

    public PerforMatchBattler BattleRival
    {
        get { return battleRival; }
    }

    /// <summary>
    /// ヘッダー（ノドジン）
    /// </summary>
    [SerializeField]
    private PerforMatchBattleHeader header;

    public PerforMatchBattleHeader Header
    {
        get { return header; }
    }

    /// <summary>
    /// Starts true, so taps are ignored until the startTask callback clears it. Update sets it
    /// again after one skip, and nothing shown clears it later, so at most one tap skip happens per
    /// scene.
    /// </summary>
    private bool didSkip = true;

    void Start()
    {
        var param = SceneManager.Instance.LoadParameter as PerforMatchAfterBattleLoadParameters;
        // With any other parameter type nothing is initialised and no phase ever starts.
        if (param != null)
        {
            this.param = param;
            var typeEffect = param.ResTeamBattleFight.teamBattleFightInfo.teamBattleCardTypeEffect;

            battlePlayer.Initialize(initTask, getPlayerCardList(param.battleCardIds), true, typeEffect.teamBattlePlayerTypeEffectList, (int)commonData.teamBattleUserStatus.team);

            var battleRival = Player.Instance.GetSession<NetworkModel.ResTeamBattlePreparation>(SessionKey.PerforMatchRival);
            this.battleRival.Initialize(initTask, getRivalCardList(battleRival.teamBattleRivalUnit.teamBattleRivalUnitCardList), false, typeEffect.teamBattleRivalTypeEffectList, (int)battleRival.teamBattleRivalStatus.team);

            header.Initialize(initTask);

            // Wires every phase except the last to its successor; the last phase gets only the
            // Finish handler below.
            for (var i = 0; i < battlePhaseList.Count - 1; ++i)
            {
                var phase = battlePhaseList[i];
                var nextPhase = battlePhaseList[i + 1];

                phase.Initialize(initTask);

                phase.Finish += () =>
                {
                };
                // Next plays the following phase normally, while OnSkip hands over with Skip so
                // that a skip carries down the chain. Both handlers update currentPhase so that
                // Update skips the right phase.
                phase.Next += () =>
                {
                    nextPhase.gameObject.SetActive(true);
                    currentPhase = nextPhase;
                    nextPhase.Play();
                };
                phase.OnSkip += () =>
                {
                    nextPhase.gameObject.SetActive(true);
                    currentPhase = nextPhase;
                    nextPhase.Skip();
                };
            }

            var endPhase = battlePhaseList.Last();
            endPhase.Finish += () =>
            {
                endPhase.gameObject.SetActive(false);
                endScene();
            };

            // Queued after the initializers above have queued their own work. It shows and plays
            // the first phase, then calls initTask.Next to let the queue continue.
            initTask.Enqueue(() =>
            {
                var firstPhase = battlePhaseList[0];
                firstPhase.gameObject.SetActive(true);
                currentPhase = firstPhase;
                firstPhase.Play();
                initTask.Next();
            });

            startTask(() =>
            {
                didSkip = false;
                SoundManager.Instance.PlayBGM(BgmID.PerforMatchBattle);
            });
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) == true)
        {
            if (didSkip == true)
            {
                return;
            }

            currentPhase.Skip();
            didSkip = true;
        }
    }

    /// <summary>
    /// シーン終了処理
    /// </summary>
    private void endScene()
    {
        // When the fight is over, requests the result with the rival session's battleId and opens
        // the result sub-scene. Otherwise it reloads this battle sub-scene with the same
        // parameters for the next round.
        if (param.ResTeamBattleFight.isFinish == true)
        {
            var battleRival = Player.Instance.GetSession<NetworkModel.ResTeamBattlePreparation>(SessionKey.PerforMatchRival);

            var req = ApiClient.Instance.MakeRequest<ResTeamBattleResult>(new StringParam<long>("battleId", battleRival.battleId));

            req.OnSuccess += (res) =>
            {
                var resultParam = new PerforMatchBattleResultLoadParameters(res);
                SceneManager.Instance.LoadSubScene(SubScene.PerforMatchBattleResult, resultParam);
            };
            // The default error handler is replaced by a popup whose OK button calls endScene
            // again, which builds and sends a new request.
            req.OnError -= req.DefaultError;
            req.OnError += (e) => { SimplePopup.OkMessageWindow(e.errorMessage, () => { endScene(); }); };

            StartCoroutine(req.Connect());
        }
        else
        {
            SceneManager.Instance.LoadSubScene(SubScene.PerforMatchBattle, param);
        }
    }

    /// <summary>
    /// 対戦相手カードリスト
    /// </summary>
    /// <param name="cardList"></param>
    /// <returns></returns>
    private List<PerforMatchBattleAnimationCard> getRivalCardList(NetworkModel.TeamBattleRivalUnitCard[] cardList)
    {
        var animationCardList = new List<PerforMatchBattleAnimationCard>();

        for (var i = 0; i < 3; ++i)
        {
            // Rival cards for round r have orderIds 3r-2 to 3r; for example, nowRound 2 gives 4, 5
            // and 6.
            var startIndex = (int)TeamBattleFight.nowRound * 3 - 2 + i;

            var card = TeamBattleFight.teamBattleRivalUnitCardList.Where(c => c.orderId == startIndex).FirstOrDefault();
            // Stats come from the preparation unit card whose position and group both match. An
            // unmatched entry is skipped, so fewer than three cards can be returned.
            var rivalCard = cardList.Where(c => (c.position == card.position) && (c.group == card.group)).FirstOrDefault();
            if (rivalCard == null)
            {
                continue;
            }

            var animCard = new PerforMatchBattleAnimationCard(rivalCard.cardId, rivalCard.atk, rivalCard.hp);
            animationCardList.Add(animCard);
        }

        return animationCardList;
    }

    /// <summary>
    /// 自分のカードリストの取得
    /// </summary>
    /// <param name="user_id_list"></param>
    /// <returns></returns>
    private List<PerforMatchBattleAnimationCard> getPlayerCardList(long[] user_id_list)
    {
        var animationCardList = new List<PerforMatchBattleAnimationCard>();

        // Only the first event unit is searched. Ids missing from its ActiveList are skipped, and
        // the result keeps the order of user_id_list.
        var activeEventUnitList = Player.Instance.UserEventUnitList[0];

        for (var i = 0; i < user_id_list.Length; ++i)
        {
            var card = activeEventUnitList.ActiveList.Where(c => (c.userCardId == user_id_list[i])).FirstOrDefault();
            if (card == null)
                continue;
            var setCard = new PerforMatchBattleAnimationCard(card.UserCard.cardId, card.UserCard.atk, card.UserCard.hp);
            animationCardList.Add(setCard);
        }

        return animationCardList;
    }
}
