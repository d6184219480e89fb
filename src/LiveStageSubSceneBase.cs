/*
 * Base for live-stage sub-scenes. It starts the stamina and charisma gauges, wires the back
 * button, and fills the title bar with the song name, type and difficulty icons. The background
 * file name comes from the chart given to showTitle, so the override returns null until that call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveStageSubSceneBase : SubSceneBase
{
    [SerializeField]
    private GaugeManager staminaGauge;
    [SerializeField]
    private GaugeManager charismaGauge;

    //タイトルバー
    [SerializeField]
    private Button backButton;

    [SerializeField]
    private Text songTitle;

    [SerializeField]
    private Transform songTitleIcons;

    [SerializeField]
    private Image songType;

    [SerializeField]
    private Image songDifficulty;

    [SerializeField]
    private Sprite[] songTypeSprites;

    [SerializeField]
    private Sprite[] songDifficultySprites;

    string songBGFileName;
    
    protected override bool isOldDesign { get { return false; } }

    protected override string backgroundByFileName { get { return songBGFileName; } }

    protected void showGauge()
    {
        staminaGauge.StartUpdate();
        charismaGauge.StartUpdate();
    }

    protected void showBackButton()
    {
        // The back button is hidden during the tutorial.
        if (TutorialManager.Instance.InTutorial)
        {
            backButton.gameObject.SetActive(false);
            return;
        }

        backButton.onClick.AddListener(() => SceneManager.Instance.Back());
        backButton.AddCancelSE();
    }

    protected void showTitle(NetworkModel.Chart chart)
    {
        songBGFileName = chart.GetBGName();
        songTitle.text = chart.chartName;
        // Places the icons just past the song title, using the text's preferred width.
        songTitleIcons.SetLocalPositionX(songTitle.preferredWidth);

        // The chart's type and difficulty numbers index the sprite arrays directly.
        songType.sprite = songTypeSprites[chart.type];
        songDifficulty.sprite = songDifficultySprites[chart.difficulty];
    }
}
