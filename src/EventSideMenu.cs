/*
 * Sets up the event side menu: loads one texture per fileNames entry into the matching button
 * image, and wires the reward and ranking buttons to open their URLs in the web view. The rule
 * button shows the rule popup, which receives the page count here, and the scenario button is
 * hidden.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// イベント 常設サイドメニュー
/// </summary>
public class EventSideMenu : MonoBehaviour
{
  /// <summary>
  /// Values are indexes into menuButtons, so the inspector order must match.
  /// </summary>
  private enum Buttons
  {
    Reward,
    Ranking,
    Rule,
    Scenario,
  }

  [SerializeField]
  private string[] fileNames;

  [SerializeField]
  private RawImage[] menuButtonImages;

  [SerializeField]
  private Button[] menuButtons;

  [SerializeField]
  private EventRulePopup rulePopup;

  public void Initialize(TaskQueue queue, string rewardUrl, string rankingUrl, long numRule)
  {
    menuButtons.ForEach(b => b.AddTapSE());

    // menuButtonImages needs at least as many entries as fileNames.
    for (var i = 0; i < fileNames.Length; i++)
    {
      var fileName = fileNames[i];
      var image = menuButtonImages[i];

      queue.EnqueueLoadTexture(fileName, t => image.texture = t);
    }

    // 報酬交換
    var rewardButton = menuButtons[(int)Buttons.Reward];
    rewardButton.onClick.AddListener(() => WebViewManager.Instance.Open(rewardUrl));

    // ランキング確認
    var rankingButton = menuButtons[(int)Buttons.Ranking];
    rankingButton.onClick.AddListener(() => WebViewManager.Instance.Open(rankingUrl));

    // ルール説明
    var ruleButton = menuButtons[(int)Buttons.Rule];
    rulePopup.NumberOfPages = numRule;
    ruleButton.onClick.AddListener(rulePopup.Show);

    // シナリオバトルのメインストーリー
    var scenarioButton = menuButtons[(int)Buttons.Scenario];
    scenarioButton.gameObject.SetActive(false);
  }
}
