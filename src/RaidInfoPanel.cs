/*
 * Fills the raid event panel from EventContents. The boss illustration, banner and label sprites
 * are enqueued on the given queue, while names, dates, points and wins are set at once. Tapping
 * the banner plays the tap sound and opens the banner's url in the web view.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

public class RaidInfoPanel : MonoBehaviour
{
    [SerializeField]
    private RawImage boss;
    [SerializeField]
    private Image bossNameImage;
    [SerializeField]
    private Text bossName;
    [SerializeField]
    private Image eventNameImage;
    [SerializeField]
    private Text eventName;
    [SerializeField]
    private RawImage banner;
    [SerializeField]
    private Image statusPanel;
    [SerializeField]
    private Text eventStartDate;
    [SerializeField]
    private Text eventEndDate;
    [SerializeField]
    private Text point;
    [SerializeField]
    private Text winCount;


    public void Initialize(TaskQueue queue, EventContents contents)
    {
        var path = CardMaster.GetStandUpIllustFileName(contents.raidBoss.bossMemberId1);
        queue.EnqueueLoadTexture(path, t => boss.texture = t);
        queue.EnqueueLoadSprite(SpriteID.RaidInfoEventName, s => eventNameImage.sprite = s);
        queue.EnqueueLoadSprite(SpriteID.RaidInfoBossName, s => bossNameImage.sprite = s);
        queue.EnqueueLoadTexture(contents.banner.imgPath, t => banner.texture = t);
        queue.EnqueueLoadSprite(SpriteID.RaidInfoStatusPanel, s => statusPanel.sprite = s);

        bossName.text = contents.raidBoss.bossName;
        eventName.text = contents.eventName;
        // The start date ends with a wave dash so that it and the end date label read as one
        // range.
        eventStartDate.text = contents.eventStartDate + "〜";
        eventEndDate.text = contents.eventEndDate;
        point.text = contents.raidUserStatus.totalPoint.ToString();
        winCount.text = contents.raidUserStatus.defeatCount.ToString();

        // Needs a Button component on the banner object; each Initialize call adds one more click
        // listener.
        banner.GetComponent<Button>().onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap);
            WebViewManager.Instance.Open(contents.banner.url);
        });
    }
}
