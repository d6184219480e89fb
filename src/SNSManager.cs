/*
 * Offers three share flows. Each asks for confirmation in a popup and, only after OK, fills a
 * MessageManager template with details and the player's code and hands it to UniTwitter. The card
 * flow attaches the card's local image file, the high-score flow a screenshot, and the scenario
 * flow passes an empty image path.
 */
using Donuts;
using Donuts.Common;
using UnityEngine;

public static class SNSManager
{
    // ツイッターにプレイヤーのカード画像を送信する
    public static void GetCardTwitterShare(CardMaster card)
    {
        var message = MessageManager.GetMessage(MessageID.RereCardGetTwitterConfirmMessage, card.CardName);
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTopInformation(message);
            popup.AddButton(CanvasButton.Type.OK, () =>
            {
                var msg = MessageManager.GetMessage(MessageID.CardGetTwitterMessage,
                    card.RarityMaster.GetShortName(),
                    card.CardName,
                    getPlayerId()
                    );
                // The image path is the resource manager's local path joined directly to the
                // card's file name, with no separator added.
                var path = ResourceManager.Instance.LocalFilePath + card.GetCardFileName();
                UniTwitter.Share(msg, path);
            });
        });

    }
    
    public static void HighScoreTwitterShare(ScoreManager score)
    {
        // The screenshot is requested before the popup opens, and the share below looks for a file
        // of the same name under the resource manager's local path.
        Application.CaptureScreenshot("image.png");
        var message = MessageManager.GetMessage(MessageID.LiveStageHighScoreTwitterShareConfirm);
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTopInformation(message);
            popup.AddButton(CanvasButton.Type.OK, () =>
            {
                var msg = MessageManager.GetMessage(MessageID.LiveStageHighScoreTwitterMessage,
                    score.NowRank.ToString(),
                    score.NowScore,
                    getPlayerId()
                    );
                var path = ResourceManager.Instance.LocalFilePath + "image.png";
                UniTwitter.Share(msg, path);
            });
        });
    }

    // シナリオクリア履歴ツイート
    public static void ScenarioClearTwitterShare(int episodeId)
    {
        // The episode is looked up once, and both the confirmation text and the shared message
        // reuse it.
        var episode = ScoutEpisodeMaster.GetByPK(episodeId);
        var message = MessageManager.GetMessage(MessageID.ScenarioClearTwitterConfirm, episode.EpisodeNumber); // ツイート確認メッセージ
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTopInformation(message);
            popup.AddButton(CanvasButton.Type.OK, () =>
            {
                var msg = MessageManager.GetMessage(MessageID.ScenarioClearTwitterMessage, // ツイート内容
                    episode.EpisodeNumber,
                    episode.EpisodeName,
                    getPlayerId()
                    );
                UniTwitter.Share(msg, string.Empty);
            });
        });
    }

    private static string getPlayerId()
    {
        // Produces the PlayerId label and the user's code joined by one space.
        return string.Format("{0} {1}",
            MessageManager.GetMessage(MessageID.PlayerId),
            Player.Instance.UserStatus.userCode
            );
    }
}
