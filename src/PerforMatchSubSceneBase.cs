/*
 * Base for the event's sub-scenes. It fixes SubSceneBase options (new design, no base back button,
 * no triangles, event BGM) and takes the background name from common data. commonData passes
 * straight through to the Player session under PerforMatchCommonData, so every derived scene reads
 * and writes the same response. Helpers wire the optional back, home and unit-type controls, each
 * skipped when its field is null.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;
using Donuts.Network;

//参加チーム選択、出場権選択以外の月夜共通の初期設定部分
public class PerforMatchSubSceneBase : SubSceneBase
{
    [SerializeField]
    private Button backButton;  //左上端の戻るボタン
    [SerializeField]
    private Button homeButton;  //左下の、月夜ではイベントへと戻る「家」ボタン
    [SerializeField]
    private Image unitTypeIcon;    //右下のアイコン

    protected override bool isOldDesign
    {
        get { return false; }
    }

    protected override bool hasBackBtn
    {
        get { return false; }
    }

    protected override bool hasTriangles
    {
        get { return false; }
    }

    //NetworkModel.ResTeamBattleMain.csに定義
    protected override string backgroundByFileName
    {
        // Reads through commonData, so it depends on the session entry already holding the
        // response.
        get { return commonData.backGroundName; }
    }

    protected override BgmID bgm
    {
        get { return BgmID.PerforMatch; }
    }

    protected NetworkModel.ResTeamBattleMain commonData
    {
        get
        {
            return SingletonBase<Player>.Instance.GetSession<NetworkModel.ResTeamBattleMain>(SessionKey.PerforMatchCommonData);
        }
        set
        {
            SingletonBase<Player>.Instance.SetSession(SessionKey.PerforMatchCommonData, value);
        }
    }

    protected void setupBackButton(bool goToEntry = false)
    {
        if (backButton != null)
        {
            // AddListener adds to existing handlers, so calling this twice registers the action
            // twice.
            backButton.onClick.AddListener(getBackButtonAction(goToEntry));
            backButton.AddCancelSE();
        }
    }

    protected UnityEngine.Events.UnityAction getBackButtonAction(bool goToEntry)
    {
        UnityEngine.Events.UnityAction action;

        if (goToEntry)
        {
            // goToEntry jumps straight to the entry sub-scene. Otherwise the scene manager goes
            // back one step.
            action = () => SceneManager.Instance.LoadSubScene(SubScene.PerforMatchEntry);
        }
        else
        {
            action = () => SceneManager.Instance.Back();
        }

        return action;
    }

    protected void setupHomeButton()
    {
        if (homeButton != null)
        {
            // Leaves the event for the MyPage scene.
            homeButton.onClick.AddListener(() => SceneManager.Instance.LoadScene(Scene.MyPage));
            homeButton.AddTapSE();
        }
    }

    //チーム画像のやつ、NetworkModel.ResTeamBattleMain.csに定義
    protected void setupUnitTypeIcon()
    {
        if (unitTypeIcon != null)
        {
            // Same path pattern as the entry team icon: team 4 loads "..._type_icon_04".
            var path = "PerforMatch/entry/teamBattle_1_type_icon_" + commonData.teamBattleUserStatus.team.ToString("D2");
            initTask.EnqueueLoadFromResources<Sprite>(path, (s) => unitTypeIcon.sprite = s);
        }
    }
}
