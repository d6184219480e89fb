/*
 * Shows the team selection screen. Each type button maps to a team type and, once confirmed, sends
 * a selectTeam request. On success the screen goes back to the previous scene. Input stays blocked
 * until the last tween finishes its show.
 */
using UnityEngine;
using UnityEngine.Events;
using Donuts;
using Donuts.Network;

public class PerforMatchTeamSelectManager : PerforMatchSubSceneBase
{
    [SerializeField]
    private PerforMatchTeamTypeButton[] typeButtons;
    [SerializeField]
    private FrameTween[] tweens;

    private void Start()
    {
        setupBackButton();
        //ボタンセットアップ
        for (int i = 0; i < typeButtons.Length; ++i)
        {
            // Button index i maps to CardType i+1, so the first button selects type 1.
            typeButtons[i].Initialize(initTask, (CardType)(i + 1), (type) =>
            {
                //通信
                connectTeamSelect((long)type);
            });
        }

        //トゥイーン開始
        FrameTween lastFrame = tweens[tweens.Length - 1];
        // Input is released only when the array's last tween finishes, so it must finish last. The
        // array must not be empty, since its last element is read above.
        InputBlocker.Instance.Block();
        lastFrame.OnShowFinish.AddListener(() =>
        {
            InputBlocker.Instance.Release();
        });
        startTask(() =>
        {
            tweens.ForEach(t => t.StartTween());
        });

    }

    private void connectTeamSelect(long type)
    {
        var req = makeSceneRequest<NetworkModel.ResTeamBattleTeamSelect>(
            new StringParam<long>("selectTeam", type)
        );
        req.OnSuccess += (res) =>
        {
            // Returns only after the server accepts the choice.
            SceneManager.Instance.Back();
        };

        StartCoroutine(req.Connect());
    }
}
