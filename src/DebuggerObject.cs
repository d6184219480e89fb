/*
 * Drives an on-screen debug panel. Once per second Update records the frames counted and the heap
 * use and redraws a status block, while Log keeps a short numbered list of recent lines.
 * Scene-wired buttons and fields toggle the panel and set auto play, sound latency and the
 * revision. They can also start an adventure script or a battle from pasted response JSON, end the
 * tutorial, or wipe the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 診断用クラス
/// </summary>
public class DebuggerObject : MonoBehaviour
{
    //デバッグ用オブジェクトの参照を保持
    [SerializeField]
    private Text debugPanel;
    [SerializeField]
    private Text debugLog;
    [SerializeField]
    private GameObject ActiveObject;
    [SerializeField]
    private GameObject DeactiveObject;
    [SerializeField]
    private Toggle autoPlayToggle;
    [SerializeField]
    private Text inputRevText;
    [SerializeField]
    private Text inputAdvFileName;
    [SerializeField]
    private InputField inputBattleResponse;
    [SerializeField]
    private InputField latency;

    //FPS計算用
    private int fps;
    private int count;
    private uint useMemoryMB;

    // パネル表示状態を保持する
    private bool isActive;

    //log表示用の文章列
    private List<string> logList = new List<string>();
    /// <summary>
    /// Numbers log lines from 1 upward and keeps counting after old lines are dropped.
    /// </summary>
    private int logId = 1;

    //計測時間
    private float time = Time.time;

    //デバッグパネルの文章
    public string PanelText
    {
        // Set from outside to change the free text under the status lines; it is read only when
        // Panel redraws.
        private get;
        set;
    }

    private void Start()
    {
        autoPlayToggle.onValueChanged.AddListener(onToggle);
        latency.onEndEdit.AddListener(onEndEditLatency);
    }

    private void Update()
    {
        //1frameごとにカウント
        count++;

        //画面内の文章を書き換える
        if (Time.time >= this.time)
        {
            // usedHeapSize is in bytes; dividing by 1024*1024 gives whole megabytes, rounded down.
            useMemoryMB = UnityEngine.Profiler.usedHeapSize / (1024 * 1024);
            // count was incremented once per frame since the last refresh, so it equals the frames
            // drawn in about the past second.
            this.fps = count;
            Panel();

            count = 0;
            // Moves the next refresh target one second past the previous target rather than past
            // now, so after a long stall several following frames refresh in a row until it
            // catches up.
            this.time++;
        }
    }

    private void onToggle(bool on)
    {
        Debugger.AutoPlay = on;
    }

    private void onEndEditLatency(string strVal)
    {
        uint val;
        // Non-numeric or negative text fails TryParse and leaves the latency unchanged.
        if (uint.TryParse(strVal, out val))
        {
            SoundManager.Instance.Latency = val;
        }
    }

    /// <summary>
    /// ログに表示する文章を指定する
    /// </summary>
    public void Log(string text)
    {
        // 500文字までに制限する
        // - ログを溜めると処理が重くなるため、念のため文字数制限する
        if(text.Length > 500) {
          text = text.Substring(0, 500);
        }

        // ログにテキストを挿入する
        logList.Insert(0, logId + ": " + text);

        // 22行までに制限する
        while (logList.Count > 22)
        {
            // 一番下の古い文章を削除する
            logList.RemoveAt(logList.Count - 1);
        }

        // Shows the newest entry first: at most 22 lines, each up to 500 characters plus its
        // number prefix.
        debugLog.text = string.Join("\n", logList.ToArray());

        logId++;
    }

    /// <summary>
    /// パネルの上書きを行う
    /// </summary>
    public void Panel(string text = null)
    {
        if (text != null)
        {
            PanelText = text;
        }

        int maxMemory = SystemInfo.systemMemorySize;
        // For example, 300 MB used of 2048 MB gives 30000 / 2048 = 14 percent, using integer
        // division.
        long memoryPercent = (100 * useMemoryMB) / maxMemory;

        // Shows user id 0 until save data exists.
        int userId = Player.Instance.SaveData == null ? 0 : Player.Instance.SaveData.UserID;

        debugPanel.text =
            string.Format("FPS: {0} / UserID: {1} / Revision: {2}\nMemory: {3}MB/{4}MB({5}%)\n\n{6}"
            , fps
            , userId
            , SaveManager.GetInt("rev", 0)
            , useMemoryMB
            , maxMemory
            , memoryPercent
            , PanelText
            );
    }

    /// <summary>
    /// ログ表示/非表示を切り替える
    /// </summary>
    public void ToggleActive()
    {
        // デバッグ状態をリセットする
        if (DeactiveObject.GetComponent<Image>().color == Color.red)
        {
            // A red button means InputBlocker is holding input, so the tap clears every block
            // instead of opening the panel.
            InputBlocker.Instance.ForceRelease();
            return;
        }

        isActive = !isActive;
        ActiveObject.SetActive(isActive);
        DeactiveObject.SetActive(!isActive);

        // 各種ターゲットに合わせて設定をしておく
        latency.text = SoundManager.Instance.Latency.ToString();
    }

    /// <summary>
    /// デバッグモードの色を変える
    /// </summary>
    public void SetColor(Color c)
    {
        DeactiveObject.GetComponent<Image>().color = c;
    }

    /// <summary>
    /// 強制的に試写会成功SEを再生し終わらせる
    /// </summary>
    public void SkipLiveStage()
    {
        FindObjectOfType<LiveStageManager>().SendResultForDebug();
    }

    /// <summary>
    /// 指定したIDのアドベンチャーを再生する
    /// </summary>
    public void PlayAdv()
    {
        // Closes the panel first; the player's Finish event toggles it open again when the script
        // ends.
        ToggleActive();

        AdvPlayer.CreateInstance(inputAdvFileName.text + ".txt", player =>
            {
                player.Finish += ToggleActive;
                player.Play(true, true, AdvPlayer.SkipType.HasRecollection);
            });
    }

    /// <summary>
    /// 指定したレスポンスデータを使用して戦闘を再生する
    /// </summary>
    public void PlayBattle()
    {
        ToggleActive();

        // Parses the pasted text as a battle result response and loads the battle scene with it as
        // a user battle.
        var result = Donuts.Datas.Json.Parse<NetworkModel.ResUserBattleResult>(inputBattleResponse.text);
        var param = new BattleLoadParameter(result, BattleManager.Type.User, null);
        SceneManager.Instance.LoadScene(Scene.Battle, param);
    }

    /// <summary>
    /// セーブデータを削除しアプリを終了する
    /// </summary>
    public void ClearUserData()
    {
        if(Player.Instance.SaveData == null)
        {
          SimplePopup.OkMessageWindow("ログイン後に押してください", null);
          return;
        }

        // Deletes the save and quits, so the next launch starts without save data.
        Player.Instance.SaveData.Delete();
        Application.Quit();
    }

    /// <summary>
    /// １ルーム目までとばす
    /// </summary>
    public void SkipTutorial()
    {
        ToggleActive();
        TutorialManager.Instance.EndTutorial();
    }

    /// <summary>
    /// 初回表示フラグを削除する
    /// </summary>
    public void ResetFirstView()
    {
        // Deletes FirstViewFlag1007 through FirstViewFlag2021; the upper bound is exclusive.
        for(int i = 1007; i < 2022; i++)
        {
            SaveManager.DeleteKey("FirstViewFlag" + i);
        }
    }

    /// <summary>
    /// 表示用リビジョン番号を書き換える
    /// </summary>
    public void ChangeRevision()
    {
        int rev = 0;

        // Text that is not an integer leaves the revision unchanged.
        if (int.TryParse(inputRevText.text, out rev))
        {
            ResourceManager.Instance.Revision = rev;
        }
    }
}
