/*
 * Drives the PvP result sub-scene. It reads the load parameter, connects through the waiting
 * manager, and on success builds one Data object that both the score part and the event part
 * initialize from. Their textures and the first reveal run on initTask. Each part calls back when
 * its last tween ends, which shows the blinking tap prompt. Taps step from the score part to the
 * event part, then on to the live-stage result scene.
 */
using System;
using UnityEngine;
using NetworkModel;


public class PvpResultManager : SubSceneBase
{
    protected override bool isOldDesign => false;
    [SerializeField]
    GameObject chara;
    [SerializeField]
    PvpResultScore scorePart;
    [SerializeField]
    PvpResultEvent eventPart;
    [SerializeField]
    AdditiveBlinkerBase tapToNext;
    [SerializeField]
    PvpWaitingManager waitingManager;
    PvpResultLoadParameter param;
    Data data;
    private void Start()
    {
        waitingManager.Initialize();
        // The handler is registered before Connect runs inside startTask. param is assigned in
        // that same task before Connect, and Data's constructor reads it.
        waitingManager.OnSuccess += res =>
        {
            Action onFinish = () =>
            {
                tapToNext.transform.parent.gameObject.SetActive(true);
                tapToNext.SetBlink(0.5f, 1);
            };
            data = new Data(this, (ResPvpLiveResult)res);
            scorePart.Initialize(initTask, data, onFinish);
            eventPart.Initialize(initTask, data, onFinish);
            // This is queued after both parts have enqueued their texture loads. It reveals the
            // character and the score part and removes the waiting screen.
            initTask.Enqueue(() =>
            {
                chara.SetActive(true);
                showPart(scorePart);
                Destroy(waitingManager.gameObject);
            });
            initTask.Start();
        };
        startTask(() =>
        {
            param = SceneManager.Instance.LoadParameter as PvpResultLoadParameter;
            waitingManager.Connect<ResPvpLiveResult>(param.ParamCreator);
        });
    }
    public void OnTapNext()
    {
        // 誤タップ対策として、連打を防ぐ
        tapToNext.transform.parent.gameObject.SetActive(false);
        tapToNext.StopBlink();
        // The first tap swaps the score part for the event part. Any later tap leaves the scene,
        // passing the parameter's unit members and score manager along with the result.
        if (scorePart.gameObject.activeSelf)
        {
            chara.SetActive(true);
            scorePart.gameObject.SetActive(false);
            showPart(eventPart);
        }
        else
        {
            var scoreParam = new LiveStageResultLoadParameter(param.UnitMemberList, param.ScoreManager, data.Result);
            SceneManager.Instance.LoadSubScene(SubScene.LiveStageResult, scoreParam);
        }
        SoundManager.Instance.PlaySE(SE.ButtonTap);
    }
    void showPart(MonoBehaviour part)
    {
        part.gameObject.SetActive(true);
        part.GetComponentsInChildren<FrameTween>().ForEach(t => t.StartTween());
    }
    /// <summary>
    /// Built once per response. The leader is the first unit member, and RivalInfo is read from the
    /// session stored under PvpRival.
    /// </summary>
    public class Data
    {
        public Data(PvpResultManager self, ResPvpLiveResult result)
        {
            Result = result;
            MatchResult = (MatchResult)Result.userEventResult.matchResultType;
            Leader = self.param.UnitMemberList[0];
            RivalInfo = Player.Instance.GetSession<RivalPvpEventStatus>(SessionKey.PvpRival);
        }
        public ResPvpLiveResult Result { get; private set; }
        public MatchResult MatchResult { get; private set; }
        public UnitMember Leader { get; private set; }
        public RivalPvpEventStatus RivalInfo { get; private set; }
    }
}
