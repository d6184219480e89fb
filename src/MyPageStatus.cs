/*
 * Shows the player's level and coin count and starts the stamina and charisma gauges. Initialize
 * reads Player.Instance.UserStatus, so the status must be current before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// マイページ/ステータス表示部管理
/// </summary>
public class MyPageStatus : MonoBehaviour
{
    /// <summary>
    /// レベルボタンのボタン
    /// </summary>
    [SerializeField]
    private Button levelButton;

    /// <summary>
    /// レベル表示部
    /// </summary>
    [SerializeField]
    private ImageString level;

    /// <summary>
    /// コイン表示部
    /// </summary>
    [SerializeField]
    private ImageString coin;

    /// <summary>
    /// スタミナゲージ
    /// </summary>
    [SerializeField]
    private GaugeManager staminaGauge;

    /// <summary>
    /// 魅力ゲージ
    /// </summary>
    [SerializeField]
    private GaugeManager charismaGauge;

    /// <summary>
    /// ステータスセットアップ
    /// </summary>
    public void Initialize(MyPageManager manager)
    {
        level.Initialize(ImageString.Type.MyPageLevel);
        level.SetText(Player.Instance.UserStatus.level);
        // The digit images ignore raycasts, so they don't intercept taps meant for levelButton.
        level.Images.ForEach(i => { i.raycastTarget = false; });
        levelButton.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(SE.ButtonTap);
            SceneManager.Instance.LoadSubScene(SubScene.PlayerInfo);
        });

        coin.SetText(Player.Instance.UserStatus.coin);
        // The coin button loads the purchase scene without the tap sound the level button plays.
        coin.GetComponent<Button>().onClick.AddListener(
            () => SceneManager.Instance.LoadSubScene(SubScene.CoinPurchase));
    }

    /// <summary>
    /// 取得したリソースをセットする
    /// </summary>
    /// <param name="model">マイページリクエストが返したレスポンス</param>
    public void SetData(NetworkModel.ResMyPage model)
    {
        // The response is not read here; the method only starts the two gauges updating.
        staminaGauge.StartUpdate();
        charismaGauge.StartUpdate();
    }
}
