/*
 * Lists new-information notices as buttons. initialize requests the list from the server. On
 * success it activates one pre-placed button per notice, plus a see-more button when the server
 * flags one, and then shows the popup. setButton labels each button with a message chosen by its
 * Type and wires a tap to open the matching sub scene or the news web view.
 */
using Donuts;
using Donuts.Network;
using NetworkModel;
using UnityEngine.UI;

public class NewInformationPopup : BasePopUp<NewInformationPopup>
{
    /// <summary>
    /// Ordinals matter here: the server sends them as infoType, and setButton derives a message id
    /// from them. Members, including those named _ through _____, must therefore keep their order.
    /// </summary>
    public enum Type
    {
        None,
        // プレゼント系
        Present,
        // 誕生日情報
        Birthday,
        // フレンド申請あり
        FriendRequest,
        _,
        // ガチャ追加
        Gacha,
        // フレンド承認
        FriendApproval,
        // フレンド上限UP
        FriendLimitUp,
        // ポイントが割り振られた
        Point,
        __,
        ___,
        ____,
        // あいさつを受け取った
        Greeting,
        // 対バンスコア記録更新
        Battle,
        // お知らせ
        Info,
        _____,
        // プレゼント系複数
        PresentMany,
        // プレゼント系複数（上限）
        PresentMax,
        // もっと見る
        SeeMore
    }

    protected override void initialize()
    {
        // Includes inactive buttons, since the slots start hidden and setButton activates the ones
        // in use.
        Button[] childs = main.GetComponentsInChildren<Button>(true);
        setCloseButton(false);

        Request<ResNewInformation> connection = ApiClient.Instance.MakeRequest<ResNewInformation>();
        connection.OnSuccess += (ResNewInformation res) =>
        {
            for (var i = 0; i < res.informationList.Length; i++)
            {
                setButton(childs[i], (Type)res.informationList[i].infoType, res.informationList[i].infoParam);
            }
            if(res.seesMore)
            {
                // The see-more button takes the slot right after the last notice. For example,
                // with three notices it uses the fourth button.
                setButton(childs[res.informationList.Length], Type.SeeMore);
            }
            Show();
        };
        StartCoroutine(connection.Connect());

        base.initialize();
    }
    
    private void setButton(Button button, Type type, string param = null)
    {
        button.gameObject.SetActive(true);
        // The message id is a fixed base plus the Type ordinal, and param fills the message
        // argument; for SeeMore it is null.
        var text = MessageManager.GetMessage((MessageID)(281 + (int)type), param);
        button.GetComponentInChildren<Text>().text = text;

        button.onClick.AddListener(() =>
        {
            // Types with no case here, such as Birthday, only play the tap sound.
            switch (type)
            {
                case Type.Present:
                case Type.PresentMany:
                case Type.PresentMax:
                    SceneManager.Instance.LoadSubScene(SubScene.Present);
                    break;
                case Type.FriendRequest:
                    var loadParam = new FriendLoadParameter(Player.Instance.UserStatus.userId, FriendListType.Notice);
                    SceneManager.Instance.LoadSubScene(SubScene.Friend, loadParam);
                    break;
                case Type.Gacha:
                    SceneManager.Instance.LoadSubScene(SubScene.Gacha);
                    break;
                case Type.FriendApproval:
                    SceneManager.Instance.LoadSubScene(SubScene.Friend);
                    break;
                case Type.FriendLimitUp:
                    SceneManager.Instance.LoadSubScene(SubScene.FriendSearch);
                    break;
                case Type.Point:
                    SceneManager.Instance.LoadSubScene(SubScene.StatusAllocation);
                    break;
                case Type.Greeting:
                    SceneManager.Instance.LoadSubScene(SubScene.CommentLog);
                    break;
                case Type.Battle:
                    SceneManager.Instance.LoadSubScene(SubScene.BattleLog);
                    break;
                case Type.Info:
                case Type.SeeMore:
                    WebViewManager.Instance.Open(WebViewID.News);
                    break;
            }
            SoundManager.Instance.PlaySE(SE.ButtonTap);
        });
    }
}
