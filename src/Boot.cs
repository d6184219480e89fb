/*
 * Runs the startup scene: once the inspection check has passed, it starts event tracking, master
 * data loading, old-data transfer and the debugger, then runs two coroutines side by side. One
 * keeps the manager singletons alive across scenes under a DontDestroyOnLoad root and waits for
 * each to report ready, then sets isReady. The other shows the logos one by one. Each logo stays
 * until it has faded in and either a one-second hold or a tap has set fadeOutLogo. When the logos
 * are done it waits for isReady and loads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Donuts.Datas;
using System;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using UnityEngine.Events;

/// <summary>起動シーンマネージャ</summary>
public class Boot : MainSceneBase
{
    /// <summary>ゲームフレームレート</summary>
    public const int DefaultFps = 30;

    [SerializeField]
    private CanvasButton backButton;
    [SerializeField]
    private Button myPageButton;

    [SerializeField]
    private UIFader[] logos;
    /// <summary>準備が完了したか</summary>
    private bool isReady;
    /// <summary>タップされたか</summary>
    private bool isTapped;

    private bool fadeOutLogo;
    private bool fadeInCompleted;
    private Coroutine fadeWaitTimeCoroutine;

    protected override void Awake()
    {
        // Until the inspection check has run, Awake passes itself to InspectionCheck as the
        // callback and returns, so the rest of startup runs only on that later call.
        if (!ApiClient.Instance.InspectionChecked)
        {
            ApiClient.Instance.InspectionCheck(Awake);
            return;
        }

        EventTracker.Launch();
        MasterConnector.LoadAsync();
        OldDataFile.TransferFromOldApp();
        Application.targetFrameRate = DefaultFps;
        Debugger.Initialize();
        StartCoroutine(logoFade());
        StartCoroutine(load());
        ApiClient.Instance.iOSBasicAuthentication();
    }

    private IEnumerator load()
    {
        // Children of this object survive scene loads, which keeps the managers below alive after
        // the title scene is loaded.
        GameObject dontDestroy = GameObject.Find("DontDestroyObjects");
        DontDestroyOnLoad(dontDestroy);

        ConnectingManager cMan = ConnectingManager.Instance;
        cMan.transform.SetParent(dontDestroy.transform);
        // Managers are brought up one at a time: each loop yields a frame until that manager is
        // ready, and only then is the next Instance touched.
        while (!cMan.IsReady)
        {
            yield return 0;
        }

        SceneManager sMan = SceneManager.Instance;
        sMan.transform.SetParent(dontDestroy.transform);
        while (!sMan.IsReady)
        {
            yield return 0;
        }

        BackgroundManager bgMan = BackgroundManager.Instance;
        bgMan.transform.SetParent(dontDestroy.transform);
        while (!bgMan.IsReady)
        {
            yield return 0;
        }

        TitleDisplayManager tMan = TitleDisplayManager.Instance;
        tMan.transform.SetParent(dontDestroy.transform);
        while (!tMan.IsReady)
        {
            yield return 0;
        }

        // ResourceManager is moved under the root but not waited on, while SoundManager below is
        // waited on but not moved under the root.
        ResourceManager rMan = ResourceManager.Instance;
        rMan.transform.SetParent(dontDestroy.transform);

        MessageManager.Initialize();
        while (!MessageManager.IsReady)
        {
            yield return 0;
        }

        SoundManager soMan = SoundManager.Instance;
        while (!soMan.IsReady)
        {
            yield return 0;
        }

        isReady = true;
    }

    private IEnumerator logoFade() 
    {
        foreach (var logo in logos) 
        {
            logo.Type = UIFader.FadeType.FadeIn;
            // The listener marks the fade-in as done and starts the one-second hold; it is removed
            // before the fade-out, so it reacts only to this logo's fade-in.
            logo.OnComplete.AddListener(() => 
            {
                fadeInCompleted = true;
                fadeWaitTimeCoroutine = StartCoroutine(waitFade());
            });

            logo.StartFade();

            // The loop below exits only when the fade-in has finished and either the hold timer or
            // OnTap has set fadeOutLogo.
            fadeOutLogo = false;
            fadeInCompleted = false;
            
            while (fadeOutLogo == false || fadeInCompleted == false) {
                yield return null;
            }

            logo.OnComplete.RemoveAllListeners();
            logo.Type = UIFader.FadeType.FadeOut;
            logo.StartFade();
            
            //フェードアウト完了まで待つ
            yield return new WaitForSeconds(logo.Time);
        }

        StartCoroutine(waitReady());
    }

    private IEnumerator waitFade() 
    {
        yield return new WaitForSeconds(1f);
        fadeOutLogo = true;
    }

    public void OnTap() 
    {
        // A tap ends the hold on the current logo at once, and a running hold timer is stopped.
        fadeOutLogo = true;
        if (fadeWaitTimeCoroutine != null)
        {
            StopCoroutine(fadeWaitTimeCoroutine);
        }        
    }

    private IEnumerator waitReady()
    {
        // Stops any hold timer still pending from the last logo before waiting for the load
        // coroutine.
        if (fadeWaitTimeCoroutine != null)
        {
            StopCoroutine(fadeWaitTimeCoroutine);
        }

        while (!isReady)
        {
            yield return 0;
        }

        SceneManager.Instance.LoadScene(Scene.Title, new TitleLoadParameter(isTapped));
    }
}
