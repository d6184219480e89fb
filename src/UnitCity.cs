/*
 * Draws one city icon on the map. CreateCity queues the icon texture load, and once the texture
 * arrives it shows the icon, adds the label for the city type and wires the tap action. First-time
 * cities swap the icon for an intro animation. Afterwards they point at the city in the tutorial,
 * or otherwise play a follow-up scenario and raise OnAnimationFinished when it ends. Event cities
 * can also show a remaining-time badge.
 */
using Donuts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Linq;

public class UnitCity : MonoBehaviour
{
    private enum SsSpriteIndex
    {
        /// <summary>
        /// Texture slot in the intro animation that receives the city icon.
        /// </summary>
        Icon = 55,
    }

    /// <summary>
    /// Only CityType values below this count get a label animation, taken from labelAnimations at
    /// the type's index.
    /// </summary>
    private const int LabeledTypeCount = 6;

    [SerializeField]
    private RawImage cityIcon;
    [SerializeField]
    private Button button;
    [SerializeField]
    private SsSprite newAnimation;
    [SerializeField]
    private SsSprite[] labelAnimations;
    [SerializeField]
    private Image star;

    [SerializeField]
    private Image remainingFrame;
    [SerializeField]
    private Image[] remainingNumbers;
    [SerializeField]
    private Sprite remainingSpriteDay;
    [SerializeField]
    private Sprite remainingSpriteHour;
    [SerializeField]
    private Sprite remainingSpriteMinute;
    [SerializeField]
    private Sprite[] remainingSpriteNumbers;

    /// <summary>
    /// Label offset above the icon, one step nearer in z.
    /// </summary>
    private readonly Vector3 LabelPosition = new Vector3(0f, 152f, -1f);
    private readonly Vector2 TutorialArrowPosition = Vector2.up * 200f;

    public event Action OnAnimationFinished;

    public long CityID { get; set; }

    /// <summary>
    /// 都市アイコン生成
    /// </summary>
    /// <param name="task">読み込みタスク</param>
    /// <param name="cityId">ID</param>
    /// <param name="type">都市の種類</param>
    /// <param name="tapCallback">タップ時処理</param>
    public void CreateCity(TaskQueue task, long cityId, CityType type, Action tapCallback)
    {
        // City 7 loads area_icon07.png, or area_icon07_01.png when disabled.
        string id = "area_icon" + cityId.ToString("00") + (type == CityType.Disabled ? "_01" : "");
        task.EnqueueLoadTexture(id + ".png", (tex) =>
        {
            this.cityIcon.texture = tex;
            // The icon is activated only once its texture has arrived.
            this.gameObject.SetActive(true);
            if ((int)type < LabeledTypeCount)
            {
                var label = GameObject.Instantiate(labelAnimations[(int)type]);
                label.gameObject.SetActive(true);
                label.transform.SetParent(this.transform);
                label.transform.SetLocalScale(1f);
                label.transform.localPosition = LabelPosition;
                if (type == CityType.NewWithAnime)
                {
                    showNewAnimation();
                }
            }

            if (tapCallback != null)
            {
                this.button.onClick.AddListener(() =>
                {
                    tapCallback();
                    SoundManager.Instance.PlaySE(SE.ButtonTap);
                });
            }
        });

        // The star is turned on straight away rather than when the texture loads.
        if (type == CityType.ClearStar)
        {
            this.star.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// New表示アニメ
    /// </summary>
    private void showNewAnimation()
    {
        // The city is hidden while the animation plays in its place, on the same parent and one
        // step nearer in z.
        this.gameObject.SetActive(false);
        newAnimation.gameObject.SetActive(true);
        newAnimation.transform.SetParent(this.transform.parent);
        newAnimation.transform.SetLocalScale(1f);
        newAnimation.transform.localPosition = this.transform.localPosition;
        newAnimation.transform.AddPositionZ(-1);
        newAnimation.SetTextureAtIndex((int)SsSpriteIndex.Icon, this.cityIcon.texture);
        newAnimation.AnimationFinished = (_) =>
        {
            if (TutorialManager.Instance.InTutorial)
            {
                TutorialPointerManager.Instance.Show((Vector2)transform.position + TutorialArrowPosition);
            }
            else
            {
                // CityID 7 plays scout_next007.txt; OnAnimationFinished is both added to the
                // player's Finish event and passed as the third argument.
                AdvPlayer.CreateInstance("scout_next" + CityID.ToString("000") + ".txt", (player) =>
                {
                    player.Finish += OnAnimationFinished;
                    player.Play(false, true, AdvPlayer.SkipType.Normal);
                }, OnAnimationFinished);
            }

            // The city reappears on both the tutorial and scenario paths.
            this.gameObject.SetActive(true);
        };
        SoundManager.Instance.PlaySE(SE.AreaSelectShowCity);
    }

    /// <summary>
    /// 残り時間を数値で表示
    /// </summary>
    /// <param name="task">読み込みタスク</param>
    /// <param name="minutes">残り時間</param>
    public void SetRemainingTime(TaskQueue task, long minutes)
    {
        // Only the largest non-zero unit is shown: 1500 minutes is 1 day 1 hour, so it shows 01
        // with the day frame; 45 minutes shows 45 with the minute frame.
        var timeSpan = TimeSpan.FromMinutes(minutes);

        int time;
        if (timeSpan.Days != 0)
        {
            time = timeSpan.Days;
            this.remainingFrame.sprite = this.remainingSpriteDay;
        }
        else if (timeSpan.Hours != 0)
        {
            time = timeSpan.Hours;
            this.remainingFrame.sprite = this.remainingSpriteHour;
        }
        else
        {
            time = timeSpan.Minutes;
            this.remainingFrame.sprite = this.remainingSpriteMinute;
        }

        this.remainingFrame.gameObject.SetActive(true);
        this.remainingFrame.SetNativeSize();

        // Splits the value into tens and ones digits; the number sprites cover single digits, so
        // values above 99 do not fit. ToArray forces the lazy Zip to run, and that run is what
        // assigns the sprites.
        new[] { time / 10, time % 10 }.Zip(this.remainingNumbers, (n, label) =>
        {
            label.sprite = remainingSpriteNumbers[n];
            return n;
        }).ToArray();
    }
}
