/*
 * Plays the group lesson result animation and fills in the before and after stats. Start queues
 * texture loads for the base card and the first three partner cards, then queues a step that wires
 * frame events, the stat display and the experience gauge coroutine. Phase values are frame
 * numbers on the basic sprite: the partner animation's end pushes it to Fade, LevelUp shows the
 * ribbon, and Result reveals the arrow whose finish writes the stats. Update lets a tap skip ahead
 * to Fade, or leave the scene once past Result, but only after loading has finished.
 */
using Donuts;
using NetworkModel;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GroupLessonResultManager : AnimationSubSceneBase
{
    /// <summary>
    /// Only the first this many partner slots get their card texture loaded; later slots are shown
    /// with whatever texture they already hold.
    /// </summary>
    private const int PartnerReplaceNum = 3;
    // パートナー終了フレームに何%をかけて処理を終了させるか（下のフレームが少し長くなるので、それに合わせる）
    private const float PartnerFinishRate = 0.9f;
    // ゲージがたまり始めるフレーム
    private const int GaugeStartFrame = 40;
    // アニメーションのフレーム定義
    private enum Phase
    {
        Init = 0,
        Fade = 120,
        LevelUp = 130,
        Result = 185,
    }
    private enum SsSpriteIndex
    {
        BaseCard = 12,
        PartnerCard = 1,
    }
    [SerializeField] private SsSprite basic;
    [SerializeField] private SsSprite fade;
    [SerializeField] private SsSprite levelUp;
    [SerializeField] private SsSprite levelUpBack;
    [SerializeField] private SsSprite baseArrow;
    [SerializeField] private Transform cardContainer;
    [SerializeField] private RawImage gauge;
    [Serializable]
    private class StatusItem
    {
        [SerializeField] private Text before;
        [SerializeField] private Text after;
        [SerializeField] private GameObject arrow;
        public Text After { get { return after; } }

        public void SetData(GroupLessonResultLoadParameter result, Func<UserCard, long> getter)
        {
            before.text = getter(result.OldCard).ToString();
            after.text = getter(result.NewCard).ToString();
            if (before.text != after.text)
            {
                arrow.SetActive(true);
            }
        }
    }

    [SerializeField] private StatusItem lv;
    [SerializeField] private StatusItem exp;
    [SerializeField] private StatusItem hp;
    [SerializeField] private StatusItem atk;

    /// <summary>
    /// Set once the task queue has finished, so taps during loading are ignored.
    /// </summary>
    private bool isLoaded;

    /// <summary>
    /// The last activated partner slot, whose animation length drives both the gauge and the jump
    /// to Fade.
    /// </summary>
    private SsSprite lastCard;

    #region implemented abstract members of SubSceneBase

    protected override Background background { get { return Background.Lesson; } }

    #endregion

    private void Start()
    {
        var result = SceneManager.Instance.LoadParameter as GroupLessonResultLoadParameter;

        // ロードタスクをキューに積んでいく
        // 基本カードの画像の読み込み
        initTask.EnqueueLoadTexture(result.NewCard.Master.GetCardFileName(), tex =>
        {
            basic.SetTextureAtIndex((int)SsSpriteIndex.BaseCard, tex);
        });
        // パートナーカードの画像の読み込み（Startではなく初期化中にやった方がたまに動作が少し飛ぶことがあるので…）
        for (int i = 0; i < result.Partners.Length; i++)
        {
            // Slot i of the container must exist for every partner; it is switched on even past
            // PartnerReplaceNum.
            var card = cardContainer.GetChild(i).GetComponent<SsSprite>();
            card.gameObject.SetActive(true);
            if (i < PartnerReplaceNum)
            {
                initTask.EnqueueLoadTexture(result.Partners[i].Master.GetCardFileName(), tex =>
                {
                    card.SetTextureAtIndex((int)SsSpriteIndex.PartnerCard, tex);
                });
            }
            lastCard = card;
        }
        initTask.Enqueue(() =>
        {
            // Assigned with = first, so the level-up handler added below with += runs after it and
            // overwrites the exp value set here.
            baseArrow.AnimationFinished = _ =>
            {
                lv.SetData(result, c => c.level);
                exp.SetData(result, c => c.exp);
                hp.SetData(result, c => c.hp);
                atk.SetData(result, c => c.atk);
            };
            // With EndFrame 100 this fires at frame 90; it only jumps forward, never back, if
            // basic has already passed Fade.
            lastCard.AddFrameEvent((int)(lastCard.EndFrame * PartnerFinishRate), () =>
            {
                if (basic.AnimFrame < (int)Phase.Fade)
                {
                    basic.AnimFrame = (int)Phase.Fade;
                    fade.gameObject.SetActive(true);
                }
            });
            // ゲージは開始するフレームからlast終了フレームまでずっとやってるので、ここで直接コールしちゃう（今回最終のEndにあわせるのでlastを指定してる）
            var currentExp = result.OldCard.GetExpProgress();
            // The level difference is added so the gauge can wrap: old progress 0.8 and new 0.3
            // after one level gives a target of 1.3.
            var nextExp = result.NewCard.GetExpProgress() + (result.NewCard.level - result.OldCard.level);
            StartCoroutine(updateGauge(currentExp, nextExp, lastCard));
            // リボンとサウンド
            if (result.OldCard.level != result.NewCard.level)
            {
                basic.AddFrameEvent((int)Phase.LevelUp, () =>
                {
                    levelUp.gameObject.SetActive(true);
                    levelUpBack.gameObject.SetActive(true);
                    SoundManager.Instance.PlaySE(SE.LevelUp);
                });
                // On a level-up the shown exp becomes the old exp plus the added exp from the
                // response rather than the new card's own exp.
                var afterExp = result.OldCard.exp + result.Res.levelUp.addExp;
                baseArrow.AnimationFinished += _ =>
                {
                    exp.After.text = afterExp.ToString();
                };
            }
            // 4つの数値が出るフレーム
            basic.AddFrameEvent((int)Phase.Result, () =>
            {
                baseArrow.gameObject.SetActive(true);
            });
            // Advances the queue; without it the queued steps after this one, and the startTask
            // callback, would not run.
            initTask.Next();
        }
        );
        startTask(() =>
        {
            isLoaded = true;
            SoundManager.Instance.PlaySE(SE.GroupLesson);
        });
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && (isLoaded))
        {
            // 途中から終了
            if (basic.AnimFrame < (int)Phase.Fade)
            {
                basic.AnimFrame = (int)Phase.Fade;
                lastCard.Pause();
                lastCard.AnimFrame = lastCard.EndFrame;
                fade.gameObject.SetActive(true);
                Destroy(cardContainer.gameObject);
            }
            // おしまい
            else if (basic.AnimFrame > (int)Phase.Result)
            {
                finish();
            }
            SoundManager.Instance.PlaySE(SE.ButtonTap);
        }
    }

    protected override void onFinish()
    {
        // Returns to the previous scene with ShowPopup set in the load parameter.
        var param = new GroupLessonLoadParameter();
        param.ShowPopup = true;
        SceneManager.Instance.Back(param);
    }

    #region Couroutin

    /// <summary>
    /// Runs every frame until progress reaches exactly 1. Progress is 0 up to GaugeStartFrame, then
    /// rises linearly to 1 at the sprite's EndFrame. The lerped value is taken modulo 1, so passing
    /// a level resets the bar: from 0.8 to 1.3 at progress 0.5 gives 1.05, drawn as 0.05, and it
    /// ends at 0.3.
    /// </summary>
    private IEnumerator updateGauge(float from, float to, SsSprite anime)
    {
        while (true)
        {
            var progress = Mathf.Max((anime.AnimFrame - GaugeStartFrame) / (anime.EndFrame - GaugeStartFrame), 0.0f);
            gauge.transform.SetLocalScaleX(Mathf.Lerp(from, to, progress) % 1.0f);
            if (progress == 1)
            {
                yield break;
            }
            yield return null;
        }
    }

    #endregion

}
