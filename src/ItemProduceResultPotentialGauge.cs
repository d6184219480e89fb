/*
 * Drives the row of potential gauges on the result screen, one frame, bar and mark set for each
 * entry of the card's potential list. Initialize queues textures per card type through SpriteSet
 * and chains the gauges together. Five frames into a gauge's frame animation, the next gauge and
 * its marks appear. When the last gauge's frame finishes, the card animation resumes. When a frame
 * animation finishes, its bar is shown at the current potential. The target bar is rewound by the
 * added potential so playing it shows only the gain, and its end triggers the manager's comment.
 */
using NetworkModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemProduceResultPotentialGauge : MonoBehaviour
{
    [SerializeField]
    private ItemProduceResultManager manager;

    [SerializeField]
    private SsSprite ssCard;

    [SerializeField]
    private List<SsSprite> ssGauge;

    [SerializeField]
    private List<SsSprite> ssGaugeBar;
    
    [SerializeField]
    private List<SsSprite> ssTypeChangeMark;

    [SerializeField]
    private List<SsSprite> ssSkillGetMark;

    [SerializeField]
    private List<SsSprite> ssLightHalf;

    [SerializeField]
    private List<SsSprite> ssLightMax;

    /// <summary>
    /// Bar of the produced card type; the manager hooks frame and finish events onto it and plays
    /// it through PlayGauge.
    /// </summary>
    public SsSprite Target { get; private set; }

    private List<SpriteSet> spriteList = new List<SpriteSet>();

    /// <summary>
    /// Frame of each gauge's frame animation at which the next gauge is revealed.
    /// </summary>
    private const int GaugeWaitFrame = 5;

    /// <summary>
    /// Bar length in local units, used to place the type change mark along it.
    /// </summary>
    private const int GaugeWidth = 400;

    private UserCardPotential userCardPotential;

    public void Initialize(TaskQueue queue, UserCardPotential userCardPotential, int targetIndex)
    {
        this.userCardPotential = userCardPotential;

        Target = ssGaugeBar[targetIndex];

        var potentialList = userCardPotential.PotentialList;
        for (var i = 0; i < potentialList.Count; i++)
        {
            var cardMaster = userCardPotential.Master(potentialList[i].cardTypeId);
            spriteList.Add(new SpriteSet(queue, cardMaster.CardTypeId));

            // The last gauge resumes the card when its frame finishes; every other gauge reveals
            // the next one instead.
            if (potentialList[i] == potentialList.Last())
            {
                // 最後だったらカード表示
                ssGauge[i].AnimationFinished += _ =>
                {
                    // gauge:0の考慮
                    if (ssCard.IsPlaying())
                    {
                        // While the card is still playing toward its pause, Play is registered on
                        // the CardPause frame rather than called now.
                        var waitTime = (int)ItemProduceResultManager.EventFrame.CardPause;
                        ssCard.AddFrameEvent(waitTime, ssCard.Play);
                    }
                    else
                    {
                        ssCard.Play();
                    }
                };
            }
            else
            {
                // Copied to a local so each lambda keeps its own next index instead of the shared
                // loop variable.
                var index = i + 1;
                ssGauge[i].AddFrameEvent(GaugeWaitFrame, () =>
                {
                    setGaugeTexture(index);
                    setMark(index);
                });
            }
        }
    }

    private void setMark(int index)
    {
        var potential = userCardPotential.PotentialList[index];
        var cardMaster = userCardPotential.Master(potential.cardTypeId);

        // タイプ変化
        if (cardMaster.TypePotential != 0)
        {
            // Example: TypePotential 50 of SkillPotential 200 moves the mark 100 units to the
            // right.
            var point = cardMaster.TypePotential / (float)cardMaster.SkillPotential * GaugeWidth;
            ssTypeChangeMark[index].transform.AddLocalPositionX(point);
            ssTypeChangeMark[index].gameObject.SetActive(true);
            ssTypeChangeMark[index].SetTextureAtIndex(1, spriteList[index].TypeMark);
        }

        // スキル成長
        ssSkillGetMark[index].gameObject.SetActive(true);
        ssSkillGetMark[index].SetTextureAtIndex(1, spriteList[index].SkillMark);
    }

    private void setGaugeTexture(int index)
    {
        ssGauge[index].gameObject.SetActive(true);
        // Slot 1 of every gauge, bar and mark sprite takes the card type's texture.
        ssGauge[index].SetTextureAtIndex(1, spriteList[index].Frame);

        ssGauge[index].AnimationFinished += _ =>
        {
            ssGaugeBar[index].gameObject.SetActive(true);
            ssGaugeBar[index].SetTextureAtIndex(1, spriteList[index].Gauge);

            setGaugeFrame(index);
        };
    }

    private void setGaugeFrame(int index)
    {
        var potential = userCardPotential.PotentialList[index];
        var cardMaster = userCardPotential.Master(potential.cardTypeId);
        // Example: potential 150 of SkillPotential 200 with EndFrame 40 sets the bar to frame 30.
        var point = potential.potential / (float)cardMaster.SkillPotential;
        ssGaugeBar[index].AnimFrame = point * ssGaugeBar[index].EndFrame;

        // The target bar gets an EndFrame equal to its current-potential frame, and its AnimFrame
        // is moved back by AddPotential and clamped at 0. Example: 0.75 minus 50/200 gives 0.5, so
        // the bar plays from frame 20 to 30.
        if (ssGaugeBar[index] == Target)
        {
            var nextEndFrame = Target.AnimFrame;
            point -= (manager.AddPotential / cardMaster.SkillPotential);
            Target.AnimFrame = Mathf.Max(0, point * Target.EndFrame);
            Target.EndFrame = nextEndFrame;

            Target.AnimationFinished += _ =>
            {
                manager.ShowComment();
            };
        }
    }

    /// <summary>
    /// Starts the chain at gauge 0; the later gauges follow through the frame events registered in
    /// Initialize.
    /// </summary>
    public void Play()
    {
        setMark(0);
        setGaugeTexture(0);
    }

    /// <summary>
    /// Called by the card animation at the ItemAppear frame.
    /// </summary>
    public void PlayGauge()
    {
        Target.Play();
    }

    public void PlayLightHalf(int index)
    {
        ssLightHalf[index].gameObject.SetActive(true);
    }

    public void PlayLightMax(int index)
    {
        ssLightMax[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Textures for one card type's gauge, assigned by the shared task queue's load callbacks.
    /// </summary>
    public class SpriteSet
    {
        public SpriteSet(TaskQueue queue, int cardTypeId)
        {
            var color = CardTypeMaster.GetColorName(cardTypeId);

            // The frame file's second number is 1 for card type ids up to 5 and 2 above, padded to
            // two digits.
            var frameFileName = string.Format(FrameFileNameBase, color, cardTypeId <= 5 ? 1 : 2);
            var gaugeFileName = string.Format(GaugeFileNameBase, color);
            var typeMarkFileName = string.Format(TypeMarkFileNameBase, color);
            var skillMarkFileName = string.Format(SkillMarkFileNameBase, color);

            queue.EnqueueLoadTexture(frameFileName, t => Frame = t);
            queue.EnqueueLoadTexture(gaugeFileName, t => Gauge = t);
            queue.EnqueueLoadTexture(typeMarkFileName, t => TypeMark = t);
            queue.EnqueueLoadTexture(skillMarkFileName, t => SkillMark = t);
        }

        private const string FrameFileNameBase = "pot_gauge_{0}00_{1:D2}.png";
        
        private const string GaugeFileNameBase = "pot_gauge_{0}01.png";

        private const string TypeMarkFileNameBase = "point_{0}01.png";

        private const string SkillMarkFileNameBase = "point_{0}02.png";
        
        public Texture Frame { get; private set; }

        public Texture Gauge { get; private set; }

        public Texture TypeMark { get; private set; }

        public Texture SkillMark { get; private set; }
    }
}
