/*
 * Shows the judgement result for a note: an evaluation animation, an optional score and, for Great
 * and better, a replay of anime. It tracks extra mode to pick between the two animation sets.
 * Every finish handler for anime is set through setAnimationFinished, which hides the sprite's
 * object and can then run a pending action.
 */
using UnityEngine;
using Constants;
using System;

/// <summary>判定アイテム</summary>
public class HitItem : SistersTimeAnimeToggler
{
    /// <summary>評価のアニメ</summary>
    [SerializeField]
    private SsSprite evaluationAnime;
    /// <summary>通常モードでの評価のアニメデータ</summary>
    [SerializeField]
    private SsAnimation[] evaluationDFData;
    /// <summary>エクストラモードでの評価のアニメデータ</summary>
    [SerializeField]
    private SsAnimation[] evaluationEXData;
    /// <summary>スコア</summary>
    [SerializeField]
    private NumberFader score;
    /// <summary>エクストラモードか</summary>
    private bool isExtra;

    private void Start()
    {
        setAnimationFinished();
    }

    /// <summary>
    /// 判定演出をする
    /// </summary>
    /// <param name="evaluation">評価</param>
    /// <param name="score">スコア</param>
    /// <param name="showScore">スコアを表示する</param>
    public void Play(Evaluation evaluation, int score, bool showScore)
    {
        // Both arrays start at evaluation value 1, so index 0 holds the animation for the enum's
        // value 1.
        evaluationAnime.Animation = (isExtra ? evaluationEXData : evaluationDFData)[(int)evaluation - 1];
        GameUtility.SimpleReplay(evaluationAnime);
        
        //グッドとバッドはライブを続けると表情が戻らないので、ギリギリを表示する
        if (evaluation >= Evaluation.Great)
        {
            // If anime is mid-play, its finish handler is called by hand first, so a mode change
            // held back by OnChange takes effect before the replay.
            if (anime.IsPlaying())
            {
                if (anime.AnimationFinished == null)
                {
                    setAnimationFinished();
                }
                anime.AnimationFinished(anime);
            }
            GameUtility.SimpleReplay(anime);
        }

        if (showScore)
        {
            this.score.UpdateNumber(score);
        }
    }

    public override void OnChange(bool isExtra)
    {
        this.isExtra = isExtra;

        // A switch while anime plays is held back: the finish handler applies the base change and
        // then restores the default handler, so the held-back change runs only once.
        if (anime.IsPlaying())
        {
            // アニメ中に切り替えると破綻するので再生完了してから変更
            setAnimationFinished(() =>
            {
                base.OnChange(isExtra);
                setAnimationFinished();
            });
        }
        else
        {
            base.OnChange(isExtra);
        }
    }

    private void setAnimationFinished(Action action = null)
    {
        anime.AnimationFinished = (_) =>
        {
            anime.gameObject.SetActive(false);
            if (action != null) action();
        };
    }
}
