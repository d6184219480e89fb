/*
 * Shows server web pages over the game and hands each page message to WebViewAnalyzer. Awake
 * copies a bundled error page to persistent storage once. Open pauses input and time and
 * subscribes to the web view, onRecieved reacts to each message, and close undoes what Open set up
 * and destroys this manager's GameObject.
 */
using System;
using System.IO;
using Donuts.Common;
using Donuts.Network;
using UnityEngine;


public class WebViewManager : SingletonMonoBehaviour<WebViewManager>
{
    private Donuts.WebView webview;
    private WebViewAnalyzer analyzer;
    private string loadErrorPath;
    private Action<bool, Action> closeCallback;

    private void Awake()
    {
        var filename = "loadErrorPage.html";
        var from = Path.Combine(Application.streamingAssetsPath, filename);
        var to = Application.persistentDataPath + "/" + filename;
        loadErrorPath = "file://" + to;

        // The copy happens only while the destination file is missing, so later launches reuse it.
        if (File.Exists(to)) return;

        var www = new WWW((from.Contains("://") ? "" : "file://") + from);

        // This loop spins on the main thread until the read finishes.
        do
        {
        } while (!www.isDone);

        if (!string.IsNullOrEmpty(www.error)) return;

        File.WriteAllBytes(to, www.bytes);
    }

    public void Open(string url, string appendParam = "", Action<bool, Action> closeCallback = null)
    {
        var fullUrl = ApiClient.Instance.MakeUrl(url) + appendParam;
        InputBlocker.Instance.Block();
        // A time scale of 0 pauses time-scaled game updates until close sets it back to 1.
        Time.timeScale = 0f;
        webview = Donuts.WebView.Instance;
        webview.Initialize();
        analyzer = webview.GetComponent<WebViewAnalyzer>();
        webview.callback += onRecieved;
        // The close button is scaled by the ratio of the screen width to the wide resolution's
        // width.
        webview.UseCloseButton(ScreenManager.Width/ScreenManager.WideResolution.x);
        webview.Open(fullUrl);

        // Stored after opening; onRecieved reads it when a message arrives.
        this.closeCallback = closeCallback;
    }

    private void onRecieved(string key, string value)
    {
        if (key.Equals("error"))
        {
            // A load error swaps in the local error page and keeps the view open.
            webview.Open(loadErrorPath);
        }
        else
        {
            if (closeCallback != null)
            {
                // The callback learns whether the message was a scene change and receives the
                // analysis as an action it can run or drop; close follows at once, whether or not
                // that action has run.
                closeCallback(key == "sceneto", () =>
                {
                    analyzer.Analyze(key, value);
                });
                close();
            }
            else
            {
                analyzer.Analyze(key, value);
                close();
            }
        }
    }

    private void close()
    {
        // Closes the soft keyboard through an Android plugin before releasing the input blocker
        // and restoring the time scale.
        var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var context = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        var ex = new AndroidJavaClass("jp.ne.donuts.keyboardextension.KeyboardExtension");

        ex.CallStatic("closeKeyboard", context);
        InputBlocker.Instance.Release();
        Time.timeScale = 1.0f;
        webview.callback -= onRecieved;
        webview.Close();
        webview.Release();
        Destroy(gameObject);
    }

    public void Open(WebViewID id, Action<bool, Action> closeCallback = null)
    {
        var path = idToPath(id);
        Open("webview/" + path, string.Empty, closeCallback);
    }

    public void OpenHelp(HelpID id, Action<bool, Action> closeCallback = null)
    {
        // For example, HelpID.Ticket adds "&viewHint=3" to the help page URL.
        var value = string.Concat("&viewHint=", (int) id);
        Open("webview/help", value, closeCallback);
    }

    private string idToPath(WebViewID id)
    {
        switch (id)
        {
            case WebViewID.Inherit:
                return "inheriting/main";
            case WebViewID.Invite:
                return "invite/main";
            case WebViewID.News:
                return "newsstatus";
            case WebViewID.Ranking:
                return "ranking";
            case WebViewID.Help:
                return "help";
            default:
                // Ids without a path here throw.
                throw new Exception();
        }
    }
}
