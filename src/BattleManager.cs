/*
 * Plays a battle's presentation phases one after another and then opens the battle result
 * sub-scene. Show takes the BattleLoadParameter from SceneManager, queues the background texture,
 * wires each phase's Finish and OnSkip to activate the following phase and play or skip it, and
 * queues the start of the first phase on initTask. The last phase's Finish hides it and calls
 * endScene, which hands the same parameter to BattleResult. A left click skips the current phase,
 * outside the tutorial, once onShow has fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using NetworkModel;
using UnityEngine;

public class BattleManager : MainSceneBase
{
    public enum Type
    {
        Scenario,
        User,
        Raid,
        Legend,
    }

    // 演出部品のあつまり  順番に再生する
    [SerializeField]
    List<BattlePhase> battlePhaseList;

    // 完成時の動き
    [SerializeField]
    CollectItemCompleteManager completeManager;

    // シーン戻るときに不要な画像などの破棄するオブジェクトのリスト
    [SerializeField]
    List<GameObject> destroyRequiredObjects;

    BattleLoadParameter param;
    public BattleLoadParameter Param { get { return param; } }
    public BattleBase Battle { get { return Param.response.Battle; } }
    
    // 今の演出
    BattlePhase currentPhase;
    /// <summary>
    /// Starts true so clicks are ignored until onShow clears it; a skip sets it again, after which
    /// clicks do nothing until onShow runs again.
    /// </summary>
    bool didSkip = true;

    Texture2D bgImage;
    public Texture2D BgImage { get { return bgImage; } }

    void Start()
    {
        this.Show();
    }

    public override void Show()
    {
        var param = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as BattleLoadParameter;

        // With no BattleLoadParameter, nothing is set up and base.Show is not called.
        if (param != null)
        {
            this.param = param;

            initTask.EnqueueLoadTexture(Param.bgImageName, t => bgImage = t);

            // 更新した表示情報を演出フェイズに登録
            for (int i = 0; i < battlePhaseList.Count - 1; i++)
            {
                // The loop stops one short of the end so nextPhase always exists; both locals are
                // declared inside the loop, so each pair of lambdas captures its own nextPhase.
                var phase = battlePhaseList[i];
                var nextPhase = battlePhaseList[i + 1];

                phase.Initialize(initTask);
                // 演出が終わったら次の演出に進む流れを登録
                phase.Finish += () =>
                {
                    nextPhase.gameObject.SetActive(true);

                    this.currentPhase = nextPhase;
                    nextPhase.Play();
                };

                phase.OnSkip += () =>
                {
                    nextPhase.gameObject.SetActive(true);

                    this.currentPhase = nextPhase;
                    nextPhase.Skip();
                };
            }

            // 最後の演出だけは特別に、次がない
            var endPhase = battlePhaseList.Last();
            endPhase.Finish += () =>
            {
                endPhase.gameObject.SetActive(false);
                endScene();
            };

            if (param.type == Type.User)
            {
                SoundManager.Instance.PlayBGM(BgmID.UserBattle);
            }

            // 演出初回の開始処理を登録
            initTask.Enqueue(() =>
            {
                var nowPhase = battlePhaseList[0];
                nowPhase.gameObject.SetActive(true);
                this.currentPhase = nowPhase;
                nowPhase.Play();

                initTask.Next();
            });

            this.onShow += () => this.didSkip = false;

            base.Show();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown((int)MouseButton.LeftMouse))
        {
            // チュートリアル中以外はタップでSkip
            if (SingletonBase<TutorialManager>.Instance.InTutorial )
            {
                return;
            }

            if (this.didSkip)
            {
                return;
            }

            this.currentPhase.Skip();
            this.didSkip = true;
        }
    }

    // 演出を再生後、戦闘結果画面に抜ける
    void endScene()
    {
        this.destroyRequiredObjects.ForEach(go => Destroy(go));
        SoundManager.Instance.StopSE();
        // Passes the same parameter on so the result screen receives the battle response.
        SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.BattleResult, param);
    }
}
