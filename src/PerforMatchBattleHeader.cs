/*
 * Shows the battle header: two name frames using the battlers' header textures, both user names
 * once the header animation reaches a set frame, and a round banner. Initialize caches the round
 * number from the manager, so it must run after the manager has its load parameters.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchBattleHeader : MonoBehaviour
{
    [SerializeField]
    protected PerforMatchBattleAnimationManager manager;

    [SerializeField]
    private SsSprite ssHeader;

    [SerializeField]
    private SsSprite[] ssRound;

    [SerializeField]
    private Text playerName;

    [SerializeField]
    private Text rivalName;

    private int nowRound;

    /// <summary>
    /// SS再生中にフレーム単位で呼び出すさせるメソッド
    /// </summary>
    private enum EventFrame
    {
        /// <summary>ユーザー名表示</summary>
        ShowNameFrame = 10,
    }

    /// <summary>
    /// SSアニメーションのSSを管理するインデックス
    /// </summary>
    private enum SsSpriteIndex
    {
        /// <summary>バトルフェイズ表示に使うSSのインデックス</summary>
        RoundImage = 5,

        /// <summary>あなたのフレーム画像を管理しているSSのインデックス</summary>
        PlayerFrame = 1,

        /// <summary>相手のフレーム画像を管理しているSSのインデックス</summary>
        RivalFrame = 3,
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="queue"></param>
    public void Initialize(TaskQueue queue)
    {
        nowRound = (int)manager.TeamBattleFight.nowRound;
    }

    /// <summary>
    /// ヘッダー表示
    /// </summary>
    public void Show()
    {
        ssHeader.gameObject.SetActive(true);
        ssHeader.SetTextureAtName("frame_name_you", manager.BattlePlayer.header_frame);
        ssHeader.SetTextureAtName("frame_name_rival", manager.BattleRival.header_frame);

        // At frame 10 of the header animation, the player's name is taken from the user status and
        // the rival's name from the rival preparation session.
        ssHeader.AddFrameEvent((int)EventFrame.ShowNameFrame, () =>
        {
            playerName.text = Player.Instance.UserStatus.userName;
            playerName.gameObject.SetActive(true);

            var battleRival = Player.Instance.GetSession<NetworkModel.ResTeamBattlePreparation>(SessionKey.PerforMatchRival);
            rivalName.text = battleRival.teamBattleRivalStatus.userName;
            rivalName.gameObject.SetActive(true);
        });

        GameUtility.Replay(ssHeader);


        SsSprite roundSprite = null;
        // Rounds 1 to ssRound.Length each use their own banner. With three banners, round 3 uses
        // ssRound[2], while round 0 or round 4 falls back to ssRound[0].
        if (nowRound > 0 && nowRound <= ssRound.Length)
        {
            roundSprite = ssRound[nowRound - 1];
        }
        else
        {
            roundSprite = ssRound[0];
        }

        roundSprite.gameObject.SetActive(true);
        GameUtility.Replay(roundSprite);

    }
}
