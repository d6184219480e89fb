/*
 * Runs the title screen. At Start it loads the save data, shows the version and runs the fade and
 * title music. A saved UUID together with a non-zero user ID marks a returning player. Once the
 * fade completes, the buttons are wired and slid into place. Starting logs a returning player in
 * after a purchase check, or else creates new data. New and inherit setups remove the UUID,
 * decrypt a returned one, confirm with a second request, save the IDs and log in. A successful
 * login shows the start animation, or moves on if it is already showing.
 */
using System;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルシーンのクラス
/// </summary>
public class TitleManager : MainSceneBase
{
    private const float MoveTime = 0.5f;

    [SerializeField]
    private Button newButton;

    [SerializeField]
    private Button startButton;

    [SerializeField]
    private Button inheritButton;

    /// <summary>
    /// 「はじめてのゲームスタート」ボタンの移動量
    /// </summary>
    private readonly Vector3 ButtonMove = 428 * Vector3.right;

    [SerializeField]
    private UIFader fill;

    [SerializeField]
    private UIFader tapToStart;

    [SerializeField]
    private Text versionText;

    [SerializeField]
    private GameObject startAnime;

    [SerializeField]
    private Sprite inheritPopupTitle;

    private SaveData saveData;

    /// <summary>
    /// Stays true unless setUUID finds saved IDs. It decides whether starting creates new data and
    /// whether the new-game button slides in.
    /// </summary>
    private bool isNew = true;

    private ApiClient api = ApiClient.Instance;

    /// <summary>
    /// タイトルの画面を表示する
    /// </summary>
    public override void Show()
    {
        SoundManager.Instance.PlayBGM(BgmID.Title);
        setUUID();
        base.Show();
    }

    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        saveData = new SaveData("game@http://api.service.example/");

        versionText.text = "Ver." + Utility.GetVersionString();

        // スキップフラグが入っていたらフェードスキップ可にする
        var param = SceneManager.Instance.LoadParameter as TitleLoadParameter;
        if (param != null && param.IsSkipFade)
        {
            // The fade time is zeroed only when the scene was loaded with a TitleLoadParameter
            // whose IsSkipFade is set. Otherwise the fader keeps its set time.
            fill.Time = 0;
        }
        fill.StartFade();

        // アニメーションを開始する
        Show();
    }

    /// <summary>
    /// UUIDがセーブされているならセットしてはじめてのゲームではないことを覚える
    /// </summary>
    private void setUUID()
    {
        // Both a non-empty UUID and a non-zero user ID are needed; if either is missing, nothing
        // changes. The error handlers below call this to put the saved UUID back after a setup
        // request removed it.
        if (!string.IsNullOrEmpty(saveData.UUID) && saveData.UserID != 0)
        {
            api.SetUUID(saveData.UUID);
            api.UserId = saveData.UserID;
            isNew = false;
        }
    }

    /// <summary>
    /// フェードが完了したらボタンを押せるようにする
    /// </summary>
    public void OnFadeComplete()
    {
        TouchSwipeEffect.Instance.Show();

        startButton.onClick.AddListener(startGame);

        if (!isNew)
        {
            // Only a returning player gets the new-game button moved 428 units right over 0.5
            // seconds, while the inherit button always moves the same distance left.
            iTween.MoveAdd(newButton.gameObject, ButtonMove, MoveTime);
            newButton.onClick.AddListener(showNewPopup);
            newButton.AddTapSE();
        }

        iTween.MoveAdd(inheritButton.gameObject, -ButtonMove, MoveTime);
        inheritButton.onClick.AddListener(showInheritPopup);
        inheritButton.AddTapSE();

        tapToStart.StartFade();
    }

    /// <summary>
    /// マイページへ
    /// </summary>
    public void GoMypage()
    {
        // Listeners are removed so repeated taps do not start a second load. If the load is
        // aborted, GoMypage is attached again, so the next tap retries the transition.
        startButton.onClick.RemoveAllListeners();

        SceneManager.Instance.OnAbortLoad += () =>
        {
            startButton.onClick.AddListener(GoMypage);
        };

        SoundManager.Instance.LoadCue(CueSheet.SE);

        InputBlocker.Instance.Release();

        // チュートリアル中であればチュートリアルを再生
        if (TutorialManager.Instance.InTutorial)
        {
            TutorialManager.Instance.StartTutorial();
        }
        else
        {
            NotificationManager.Instance.RegisterToken();
            SceneManager.Instance.LoadScene(Scene.MyPage);
        }
    }

    /// <summary>
    /// 本当に新規にしますか？のポップアップを出す
    /// </summary>
    private void showNewPopup()
    {
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle(null);
            popup.AddTopInformation(MessageID.StartNewGame);
            popup.AddBottomInformation(MessageID.StartNewGameWarning, TextAnchor.MiddleLeft);
            // Yes opens a second confirmation instead of starting, so creating new data takes two
            // confirmations.
            popup.AddButton(CanvasButton.Type.Yes, showNewConfirmPopup, CanvasButton.Type.No);
        }, PopUpAlphaType.Light);
    }

    /// <summary>
    /// 本当に新規にしますか？最終確認
    /// </summary>
    private void showNewConfirmPopup()
    {
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle(null);
            popup.AddTopInformation(MessageID.StartNewGameConfirm);
            popup.AddBottomInformation(MessageID.StartNewGameWarning, TextAnchor.MiddleLeft);
            popup.AddButton(CanvasButton.Type.Yes, () => { connectNew(); }, CanvasButton.Type.No);
        }, PopUpAlphaType.Light);
    }

    /// <summary>
    /// 引き継ぎ情報の入力ポップアップを出す
    /// </summary>
    private void showInheritPopup()
    {
        BasePopUp<SimplePopup>.CreateInstance(popup =>
        {
            popup.AddTitle(inheritPopupTitle);
            popup.AddTopInformation(MessageID.InheritInfo);
            popup.AddInheritInputArea();
            popup.AddBottomInformation(MessageID.InheritWarning, TextAnchor.MiddleCenter);
            // The decide button reads the two input fields when it is tapped, passing the ID first
            // and the password second.
            popup.AddButton(CanvasButton.Type.Decide, () => { connectInherit(popup.InputTexts[0], popup.InputTexts[1]); }, CanvasButton.Type.Cancel, null, true, false);
        }, PopUpAlphaType.Light);
    }

    /// <summary>
    /// ゲームを開始する
    /// </summary>
    private void startGame()
    {
        // With no saved IDs, starting goes straight to creating new data and skips the purchase
        // check.
        if (isNew)
        {
            connectNew();
            return;
        }

        // 既存データならトランザクションのチェックを挟んでからログインする
        PurchaseCheckManager.Instance.CheckTransacation(connectLogin, null);
    }

    /// <summary>
    /// ログイン
    /// </summary>
    private void connectLogin()
    {
        // 審査状態の確認が済んでいなければ先に確認する
        if (!api.InspectionChecked)
        {
            // Login retries itself once the inspection state is known, so the rest of this method
            // runs only after that check.
            api.InspectionCheck(connectLogin);
            return;
        }

        InputBlocker.Instance.Block();

        // ランダムな数値を抽出して音声再生に使用する
        string file = "vo_mt_" + UnityEngine.Random.Range(1, 20).ToString("000");

        // The integer Range above excludes 20, so the voice is vo_mt_001 through vo_mt_019; for
        // example, 7 becomes vo_mt_007.
        var request = api.MakeRequest<ResLogin>();
        request.OnSuccess += (res) =>
        {
            SoundManager.Instance.PlayVoice(file, () =>
            {
                Player.Instance.Create(res, saveData);
                
                // After the voice finishes, the first success turns on the start animation.
                // GoMypage is called here only when that animation is already active.
                if (startAnime.activeSelf == false)
                {
                    startAnime.SetActive(true);
                }
                else
                {
                    GoMypage();
                }
            });
        };
        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// 新規データ作成
    /// </summary>
    private void connectNew()
    {
        // 審査状態の確認が済んでいなければ先に確認する
        if (!api.InspectionChecked)
        {
            api.InspectionCheck(connectNew);
            return;
        }

        InputBlocker.Instance.Block();

        // The current UUID is dropped before the setup request. Each error handler calls setUUID
        // to restore the saved one if a step fails.
        api.RemoveUUID();
        var request = api.MakeRequest<ResFirstSetup>();
        request.OnSuccess += (res) =>
        {
            // The UUID arrives encrypted and is decrypted with the returned IV. The completion
            // request is then sent with the returned tpid.
            api.SetUUID(saveData.DecryptUUID(res.eud, res.ivs));
            var compRequest = api.MakeRequest<ResSetupComp>(new StringParam<long>("tpid", res.tpid));
            compRequest.OnSuccess += (compRes) =>
            {
                // Local save data is cleared only for new data, and only after the completion
                // request succeeds, so a failed setup keeps the old save.
                SaveManager.ClearForNewData();
                saveID(res.tpid, res.eud, res.ivs);
            };
            compRequest.OnError += (e) =>
            {
                setUUID();
            };
            StartCoroutine(compRequest.Connect());
        };
        request.OnError += (e) =>
        {
            setUUID();
        };
        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// 引き継ぎデータ作成
    /// </summary>
    private void connectInherit(string id, string password)
    {
        // 審査状態の確認が済んでいなければ先に確認する
        if (!api.InspectionChecked)
        {
            api.InspectionCheck(() =>
            {
                connectInherit(id, password);
            });
            return;
        }

        InputBlocker.Instance.Block();

        api.RemoveUUID();

        var request = api.MakeRequest<ResFirstInheriting>(
            new StringParam<string>("id", id),
            new StringParam<string>("password", password));
        request.OnSuccess += (res) =>
        {
            api.SetUUID(saveData.DecryptUUID(res.eud, res.ivs));
            // The returned pid is sent under the tpid key, together with the returned request ID.
            // Unlike new data, a successful inherit does not clear the local save.
            var compRequest = api.MakeRequest<ResInheritingComp>(
                new StringParam<long>("tpid", res.pid),
                new StringParam<long>("requestId", res.requestId));
            compRequest.OnSuccess += (compRes) =>
            {
                saveID(res.pid, res.eud, res.ivs);
            };
            compRequest.OnError += (e) =>
            {
                setUUID();
            };
            StartCoroutine(compRequest.Connect());
        };
        request.OnError += (e) =>
        {
            setUUID();
        };
        StartCoroutine(request.Connect());
    }

    /// <summary>
    /// 新規・引継ぎで取得したIDを保存
    /// </summary>
    private void saveID(long pid, string uuid, string iv)
    {
        // Stores the encrypted UUID and its IV as received, with the ID cast to int, while the API
        // user ID keeps the full long value. Login follows right away.
        saveData.Save((int)pid, uuid, iv);
        api.UserId = pid;
        connectLogin();

        InputBlocker.Instance.Release();
    }
}
