/*
 * Result part shown in the Score and Reward phases: jacket, difficulty, song name, rank,
 * new-record marker and leader illustration. Textures are queued on data.Task, so they load before
 * the manager's startTask runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveStageResultCommon : LiveStageResultPart
{
    [SerializeField]
    private RawImage jacket;

    [SerializeField]
    private Image difficulty;

    [SerializeField]
    private Text songName;

    [SerializeField]
    private Image clear;

    [SerializeField]
    private Sprite[] difficultySprites;

    [SerializeField]
    private FrameTween rankBase;

    [SerializeField]
    private Image rank;

    [SerializeField]
    private GameObject newRecord;

    [SerializeField]
    private Sprite[] rankSprites;

    [SerializeField]
    private RawImage chara;

    public void Initialize(LiveStageResultManager.Data data)
    {
        data.Task.EnqueueLoadTexture(data.Chart.GetJacketName(), tex =>
        {
            jacket.texture = tex;
        });

        // The chart's difficulty number indexes the sprite array directly.
        difficulty.sprite = difficultySprites[data.Chart.difficulty];

        songName.text = data.Chart.chartName;
        
        rank.sprite = rankSprites[(int)data.ScoreManager.NowRank];
        // The level-up sound plays when the rank tween finishes showing.
        rankBase.OnShowFinish.AddListener(() => SoundManager.Instance.PlaySE(SE.LevelUp));

        // A score equal to the hi score is not a new record; only a strictly higher score keeps
        // the marker.
        if (data.HiScore >= data.ScoreManager.NowScore)
        {
            newRecord.SetActive(false);
        }

        data.Task.EnqueueLoadTexture(data.Leader.Master.GetStandUpIllustFileName(), tex =>
        {
            chara.texture = tex;
        });
    }
}
