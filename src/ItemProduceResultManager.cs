/*
 * Plays the item production result from the response passed in ItemProduceResultLoadParameter.
 * Start loads the card and item textures and picks the card's comment. It then sets up the
 * potential gauge and registers the type change and skill get effects. startAnimation runs once
 * the init tasks finish. The card animation pauses at CardPause and starts the gauge bar at
 * ItemAppear. The gauge calls back into ShowComment and reads AddPotential. Any mouse press
 * finishes the sub-scene, and onFinish goes back to the previous scene.
 */
using Donuts;
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class ItemProduceResultManager : AnimationSubSceneBase
{
    [SerializeField]
    private ItemProduceResultPotentialGauge gauge;

    /// <summary>
    /// Texture slot indexes inside the card SsSprite animation.
    /// </summary>
    private enum SsSpriteIndex
    {
        Card = 2,
        Item = 3,
    }

    /// <summary>
    /// Frames of the card animation; the gauge also uses CardPause to resume the card after the
    /// last gauge appears.
    /// </summary>
    public enum EventFrame
    {
        CardPause = 12,
        ItemAppear = 36,
    }

    [SerializeField]
    private SsSprite ssCard;

    [SerializeField]
    private SsSprite ssTypeChange;

    [SerializeField]
    private SsSprite ssSkillGet;

    [SerializeField]
    private SsSprite ssComment;

    [SerializeField]
    private Text comment;

    /// <summary>
    /// Potential gained by this production; the gauge subtracts it to rewind the target bar to its
    /// earlier level.
    /// </summary>
    public float AddPotential
    {
        get
        {
            return res.addPotential;
        }
    }

    private NetworkModel.ResItemProduceResult res;

    private CardMaster master;

    protected override Background background
    {
        get
        {
            return Background.Lesson;
        }
    }

    private void Start()
    {
        var param = SceneManager.Instance.LoadParameter as ItemProduceResultLoadParameter;
        res = param.Response;
        master = param.Master;

        var addedPotential = res.userCardPotential.potentialList[0];
        var potentialGroup = res.userCardPotential.potentialGroup;

        var targetUserCardPotential = Player.Instance.GetUserCardPotentialByGroup(potentialGroup);
        // Position of the produced card type in the player's cached potential list; it selects
        // which gauge bar animates and lights up.
        var targetIndex = targetUserCardPotential.PotentialList.FindIndex(p =>
        {
            return p.cardTypeId == addedPotential.cardTypeId;
        });

        // カード画像
        initTask.EnqueueLoadTexture(master.GetCardFileName(), t =>
        {
            ssCard.SetTextureAtIndex((int)SsSpriteIndex.Card, t);
        });

        // コメント
        var messageMstList = master.CardMessageMasterList;
        var messageIndex = CardMessageIndex.ItemProduce;

        // A skill get takes precedence over a type change when the response sets both.
        if (res.getSkill)
        {
            messageIndex = CardMessageIndex.SkillGet;
        }
        else if (res.changeType)
        {
            messageIndex = CardMessageIndex.TypeChange;
        }

        comment.text = messageMstList[(int)messageIndex].Message;

        // アイテム画像
        var itemFileName = ItemMaster.GetFileName(res.userItem.itemId);

        initTask.EnqueueLoadTexture(itemFileName, t =>
        {
            ssCard.SetTextureAtIndex((int)SsSpriteIndex.Item, t, false);
        });

        // ゲージ
        gauge.Initialize(initTask, targetUserCardPotential, targetIndex);

        // タイプ変更
        if (res.changeType)
        {
            // Type change threshold as a share of the bar's EndFrame. Example: TypePotential 50,
            // SkillPotential 200 and EndFrame 40 give frame 10.
            var frame = master.TypePotential / (float)master.SkillPotential * gauge.Target.EndFrame;
            gauge.Target.AddFrameEvent((int)frame, () =>
            {
                ssTypeChange.gameObject.SetActive(true);
                gauge.PlayLightHalf(targetIndex);
                SoundManager.Instance.PlaySE(SE.ItemProduceGetSkill,false);
            });
        }

        // スキル獲得
        if (res.getSkill)
        {
            // The skill get effect waits until the gauge bar has finished and any type change
            // effect has ended. Whichever of the two finishes last triggers it.
            var gaugeFinished = false;
            ssTypeChange.AnimationFinished += s =>
            {
                if (gaugeFinished)
                {
                    playGetSkill(targetIndex);
                }
            };

            gauge.Target.AnimationFinished += s =>
            {
                gaugeFinished = true;
                // タイプ成長がまだ再生中でない
                if (!ssTypeChange.gameObject.activeSelf || !ssTypeChange.IsPlaying())
                {
                    playGetSkill(targetIndex);
                }
            };
        }

        startTask(startAnimation);
    }

    private void startAnimation()
    {
        ssCard.Play();
        gauge.Play();
        SoundManager.Instance.PlaySE(SE.ItemProduce,false);

        // Holding the card at CardPause keeps it still until the last gauge frame finishes and
        // resumes it.
        ssCard.AddFrameEvent((int)EventFrame.CardPause, ssCard.Pause);

        ssCard.AddFrameEvent((int)EventFrame.ItemAppear, gauge.PlayGauge);
    }

    public void ShowComment()
    {
        ssComment.gameObject.SetActive(true);

        // The comment text appears only after the comment frame animation has finished.
        ssComment.AnimationFinished += s =>
        {
            comment.gameObject.SetActive(true);
        };
    }

    private void playGetSkill(int targetIndex)
    {
        ssSkillGet.gameObject.SetActive(true);
        gauge.PlayLightMax(targetIndex);
        SoundManager.Instance.PlaySE(SE.ItemProduceGetSkill,false);
    }

    private void Update()
    {
        // A press at any point in the animation ends the sub-scene.
        if (Input.GetMouseButtonDown(0))
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap, true);
            finish();
        }
    }

    /// <summary>
    /// Subシーン終了時の処理
    /// </summary>
    protected override void onFinish()
    {
        SceneManager.Instance.Back();
    }

}
