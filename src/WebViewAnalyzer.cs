/*
 * Turns key and value messages from a web view into scene changes. Analyze ignores close and opens
 * an external page for webto. For sceneto, it routes a single value to loadScene and a
 * comma-separated list to loadSceneWithParams. loadScene resolves an id or a name to a sub scene
 * first and a full scene second, while loadSceneWithParams reads the first field as a
 * WebViewSceneId and the rest as that screen's arguments.
 */
using Donuts.Common;
using UnityEngine;


/// <summary>
/// WebViewConst.javaで送られてくる値を解析して、Unity側の処理に繋げるクラス
/// </summary>
public class WebViewAnalyzer : MonoBehaviour
{
    /// <summary>
    /// A numeric sceneto value is cast to this enum and then looked up by member name, so the names
    /// here must match SubScene or Scene names to open anything.
    /// </summary>
    private enum WebViewSceneId
    {
        MyPage = 1004, //マイページ
        StatusAllocation = 1006, //ステータス振り分け画面
        Friend = 1007, //フレンドトップ
        FriendSearch = 1008, //フレンド検索
        Present = 1011, //プレゼント画像
        PlayerInfo = 1012, //プレイヤー情報（全身図）
        OtherPlayersInfo = 1013, //他のプレイヤー
        CommentLog = 1014, //コメントログ
        ProduceLesson = 1020, //レッスン画面
        GroupLesson = 1021, //グループレッスン画面
        SpecialLesson = 1022, //スペシャルレッスン画面
        ItemProduceResult = 1027, //アイテム生産結果画面
        Map = 1031, //マップ
        AdvPlayer = 1036,
        BattleStage = 1040,
        Gacha = 1055, //ガチャ
        SongSelect = 1060, //楽曲選択画面
        Item = 1063, //アイテム
        Shop = 1064, //ショップ
        BattleLog = 1079, //対戦ログ
        Scenario = 1087, //あらすじ
        PvpTop = 1112, //PVPトップ
        LimitedShop = 1116, //期限限定ショップ
    }

    public void Analyze(string key, string value)
    {
        switch (key)
        {
            case "close":
                //なんもしない
                break;
            case "sceneto":
                // A value with no comma gives one element, so "1060" goes to loadScene while
                // "1013,42" goes to loadSceneWithParams.
                var param = value.Split(',');
                if (param.Length == 1)
                {
                    int id;
                    // Numbers are cast to WebViewSceneId and resolved through the member's name;
                    // any other text is matched against SubScene and Scene names directly.
                    if (int.TryParse(value, out id))
                    {
                        loadScene((WebViewSceneId) id);
                    }
                    else
                    {
                        loadScene(value);
                    }
                }
                else
                {
                    loadSceneWithParams(param);
                }
                break;
            case "webto":
                // Only "http:" is prepended, so the value carries the rest of the address from its
                // double slash onward.
                Application.OpenURL("http:" + value);
                break;
            default:
                break;
        }
    }

    private void loadScene(object id)
    {
        //シーンへの遷移指定がIDで飛んできた時は、SubSceneを足すようにする
        var key = id.ToString();
        SubScene sub;
        Scene scene;
        var manager = SceneManager.Instance;

        // SubScene is tried before Scene, so a name defined in both opens the sub scene, and a
        // name in neither does nothing.
        if (key.TryParseEnum(out sub))
        {
            // Stores ChartCategory.Normal (1); the comma form with id 1060 stores Event (3)
            // instead.
            if (sub == SubScene.SongSelect)
            {
                //WebViewに付いてるのがLiveTurnかLiveEventしかないのでカテゴリー指定する
                SaveManager.SetInt(SongSelectManager.CategorySaveKey, (int)ChartCategory.Normal);
            }

            // Reached this way, the map always opens with the Normal scout kind; the comma form
            // with id 1031 opens the Event kind.
            if (sub == SubScene.Map)
            {
                manager.LoadSubScene(SubScene.Map, new MapLoadParameter(ScoutKind.Normal), false, false);
            }
            else
            {
                manager.LoadSubScene(sub, null, false, false);
            }
        }
        else if (key.TryParseEnum(out scene))
        {
            manager.LoadScene(scene, null);
        }
    }

    private void loadSceneWithParams(string[] values)
    {
        var manager = SceneManager.Instance;

        // int.Parse throws on a non-numeric first field; ids not listed below fall to default and
        // do nothing.
        var webScene = (WebViewSceneId) int.Parse(values[0]);
        switch (webScene)
        {
            //他のプレイヤー
            case WebViewSceneId.OtherPlayersInfo:
                //value[1]：相手のプレイヤーID
                manager.LoadSubScene(SubScene.OtherPlayersInfo, new OtherPlayersInfoLoadParameter(long.Parse(values[1])), false,
                    false);
                break;
            //コメントログ
            case WebViewSceneId.CommentLog:
                var commentParameter = new CommentLogManager.CommentLoadParameter(CommonCommentLogManager.Type.Message);
                manager.LoadSubScene(SubScene.CommentLog, commentParameter, false, false);
                break;
            //友達関連
            case WebViewSceneId.Friend:
            {
                //value[1]==LISTFLAG:友達＝1、フォロー中＝2
                var listflag = int.Parse(values[1]);
                // The friend list always opens for the current player's own user id; a flag of 1
                // shows RequestSituation, and any other number shows Notice.
                var id = Player.Instance.UserStatus.userId;
                var type = listflag == 1 ? FriendListType.RequestSituation : FriendListType.Notice;
                manager.LoadSubScene(SubScene.Friend, new FriendLoadParameter(id, type), false, false);
                break;
            }
            //マップ
            case WebViewSceneId.Map:
            {
                var parameter = new MapLoadParameter(ScoutKind.Event);
                manager.LoadSubScene(SubScene.Map, parameter, false, false);
                break;
            }
            //ガチャ
            case WebViewSceneId.Gacha:
            {
                // The page's number is offset by one, so "1055,0" builds the parameter with 1.
                var parameter = new GachaLoadParameter(int.Parse(values[1]) + 1);
                manager.LoadSubScene(SubScene.Gacha, parameter, false, false);
                break;
            }
            //楽曲選択画面
            case WebViewSceneId.SongSelect:
            {
                SaveManager.SetInt(SongSelectManager.CategorySaveKey, (int)ChartCategory.Event);
                manager.LoadSubScene(SubScene.SongSelect, null, false, false);
                break;
            }
            case WebViewSceneId.AdvPlayer:
            {
                // Fields 1 to 4 are required here: the scenario kind, then three integers that
                // build the file path.
                var scenario = (ScenarioKind) int.Parse(values[1]);
                var path = scenario.GetFilePath(int.Parse(values[2]), int.Parse(values[3]), int.Parse(values[4]));
                AdvPlayer.CreateInstance(path, player =>
                {
                    // An optional sixth field holds a scene id that is opened through loadScene
                    // when playback finishes.
                    if (values.Length > 5)
                    {
                        player.Finish +=
                            () => loadScene((WebViewSceneId) int.Parse(values[5]));
                    }
                    player.Play(true, true, AdvPlayer.SkipType.HasRecollection);
                });
                break;
            }
            default:
                break;
        }
    }
}
