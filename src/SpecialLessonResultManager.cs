/*
 * Plays the special lesson result animation, showing the base card turning into the resulting
 * card, then returns to the previous screen. Start queues the two card textures into fixed slots
 * of the sprite animation and clears a range of unused star slots. It then attaches star effects
 * to frame events and finally starts the animation. The screen finishes when the animation ends
 * or, once it has started, on any tap.
 */
using UnityEngine;
using Donuts.Common;
using System.Collections.Generic;

/// <summary>
/// 特訓結果画面を管理するクラス
/// </summary>
public class SpecialLessonResultManager : AnimationSubSceneBase
{
    [SerializeField]
    private SsSprite ssSpecialLesson;

    [SerializeField]
    private List<SsSprite> ssStarList;

    [SerializeField]
    private List<int> starWaitFrameList;

    [SerializeField]
    private List<Vector3> starPositionList;

    [SerializeField]
    private List<float> starRotationList;

    [SerializeField]
    private List<float> starScaleList;

    private enum SsSpriteIndex
    {
        /// <summary>
        /// Part indexes inside the ssSpecialLesson animation that hold the base and result card
        /// textures.
        /// </summary>
        BaseCard = 32,
        ResultCard = 34
    }

    [SerializeField]
    private int ssIndexStartUnnecessaryStars;

    [SerializeField]
    private int ssIndexEndUnnecessaryStars;

    bool isFirst;

    protected override Background background { get { return Background.None; } }

    private void Start()
    {
        var p = SceneManager.Instance.LoadParameter as SpecialLessonResultLoadParameter;
        initTask.EnqueueLoadTexture(p.BaseCard.GetCardFileName(), t => ssSpecialLesson.SetTextureAtIndex((int)SsSpriteIndex.BaseCard, t));
        initTask.EnqueueLoadTexture(p.ResultCard.Master.GetCardFileName(), t => ssSpecialLesson.SetTextureAtIndex((int)SsSpriteIndex.ResultCard, t, true));

        initTask.Enqueue(() =>
        {
            //必要ない星のテクスチャを消す
            for (int i = ssIndexStartUnnecessaryStars; i <= ssIndexEndUnnecessaryStars; i++)
            {
                // Both bounds are inclusive; e.g. 10 and 12 clear slots 10, 11 and 12.
                ssSpecialLesson.SetTextureAtIndex(i, null);
            }

            //星のエフェクトを設定する
            for (int i = 0; i < ssStarList.Count; i++)
            {
                // Each star plays at its own frame of the main animation; starWaitFrameList,
                // starPositionList, starRotationList and starScaleList need at least as many
                // entries as ssStarList.
                ssSpecialLesson.AddFrameEvent(starWaitFrameList[i], ssStarList[i].Play);
                var t = ssStarList[i].transform;
                var pos = starPositionList[i];
                var f = starScaleList[i];
                // Only half the listed offset and rotation is added to the star's current
                // transform; e.g. an offset of (40, 20) moves it by (20, 10).
                t.AddLocalPosition(pos.x / 2f, pos.y / 2f, 0f);
                t.AddEulerAnglesZ(starRotationList[i] / 2f);
                t.SetLocalScale(f);
            }
            initTask.Next();
        });

        ssSpecialLesson.AnimationFinished += _ => finish();

        startTask(() =>
        {
            BackgroundManager.Instance.DeactivateBackground();
            ssSpecialLesson.Play();

            SoundManager.Instance.PlaySE(SE.SpecialLesson);

            //画面を触っていい判定がTrueになるようにする
            isFirst = true;
        });
    }

    private void Update()
    {
        // Taps are ignored until the animation has started, since isFirst is set only in the
        // startTask callback.
        if ((Input.GetMouseButtonDown(0)) && (isFirst == true))
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap, true);
            finish();
        }
    }

    protected override void onFinish()
    {
        //特訓ＴＯＰへ遷移します
        SceneManager.Instance.Back();
    }
}
