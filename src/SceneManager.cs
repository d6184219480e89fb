/*
 * Loads scenes additively and keeps the history used by Back. LoadScene, LoadSubScene and Back set
 * LoadParameter, add bookkeeping to the multicast onLoadComplete and call loadStart; a
 * LoadComplete overload then destroys the previous roots, runs and clears those handlers, and
 * records the new root and scene type. backLocation and paramStack are pushed, popped and cleared
 * together, so each recorded sub-scene pairs with the parameter it was shown with; mainSceneStack
 * keeps the main scenes left for sub-scenes. AbortLoadScene drops pending handlers and restores
 * the previous LoadParameter.
 */
using System;
using System.Collections.Generic;
using Donuts;
using Donuts.Common;
using UnityEngine;

public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
    /// <summary>
    /// The LoadParameter current before the latest load began; recorded as the back parameter on
    /// completion and restored by AbortLoadScene.
    /// </summary>
    private ISceneLoadParameter previousParameter;

    public enum SceneType
    {
        MainScene,
        SubScene,
    }

    // 戻るとき、前の一つ前の小シーンに戻るのでここに記録しておく
    private Stack<SubScene> backLocation;

    // 戻る時に渡すパラメータを記録しておく
    private Stack<ISceneLoadParameter> paramStack;

    // 大シーンは戻らないので最後に表示していた大シーンを保持しておくだけでいいと思う
    private Stack<Scene> mainSceneStack;

    // シーン読み込み中やシーン遷移直後には念のため通常シーンの表示時と同じ処理を行うため、
    // 現在が大シーンか小シーンかも保持しておく
    private SceneType currentSceneType;

    // 現在表示している大シーン
    private Scene currentScene;

    // 現在表示している小シーン
    private SubScene currentSubScene;

    // シーンマネージャー
    private MainSceneBase currentManager;

    // ロードした小シーンのルートオブジェクトリスト
    private List<GameObject> currentSceneObjects;

    // シーン読込中可否フラグ
    public bool IsReady
    {
        get { return true; }
    }

    public ISceneLoadParameter LoadParameter { get; private set; }

    public ISceneLoadParameter BackParameter
    {
        // Peek throws InvalidOperationException when no back entry is recorded.
        get { return paramStack.Peek(); }
    }

    // 読み込み予定の小シーン
    public SubScene LoadingSubScene { get; private set; }

    // ロード中断時のデリゲート
    public Action OnAbortLoad;
    private Action onLoadComplete;

    void Start()
    {
        this.backLocation = new Stack<SubScene>();
        this.paramStack = new Stack<ISceneLoadParameter>();
        this.mainSceneStack = new Stack<Scene>();

        this.currentSceneObjects = new List<GameObject>();
        // Registers the scene already present at start, so the first completed load destroys it.
        this.AddCurrentSceneObject(FindObjectOfType<MainSceneBase>().gameObject);
    }

    /// <summary>
    /// 大シーンをロードする
    /// </summary>
    /// <param name="scene">ロードしたい大シーン</param>
    /// <param name="loadParameter">パラメータ</param>
    public void LoadScene(Scene scene, ISceneLoadParameter loadParameter = null)
    {
        // Asking for the main scene already shown does nothing; parameters and handlers stay
        // untouched.
        if (this.currentSceneType == SceneType.MainScene && this.currentScene == scene)
        {
            return;
        }

        this.previousParameter = this.LoadParameter;
        this.LoadParameter = loadParameter;
        LoadingSubScene = SubScene.MainScene;

        // ロードの成功時に実行させたい処理をデリゲートにセット
        this.onLoadComplete += () =>
        {
            this.currentScene = scene;

            // Titleなどは「戻る」ボタンを押せないので
            if (this.currentSubScene.CanBack())
            {
                // The sub-scene being left is recorded with previousParameter, the parameter it
                // was shown with, because LoadParameter already belongs to the new scene.
                this.backLocation.Push(this.currentSubScene);
                this.paramStack.Push(this.previousParameter);
            }

            this.currentSubScene = SubScene.MainScene;

            // Reaching MyPage empties the back history but leaves mainSceneStack as it is.
            if (scene == Scene.MyPage)
            {
                this.ClearStack();
            }
        };

        this.loadStart(scene.ToString());
    }

    public void LoadSubScene(SubScene scene, ISceneLoadParameter loadParameter = null, bool discardParam = false, bool forceReload = false)
    {
        // forceReload lets the same sub-scene load again; otherwise a repeat request is ignored.
        if (!forceReload && this.currentSceneType == SceneType.SubScene && this.currentSubScene == scene)
        {
            return;
        }

        this.onLoadComplete += () =>
        {
            //戻れるシーンの場合は
            if (this.currentSubScene.CanBack())
            {
                this.backLocation.Push(this.currentSubScene);
                // With discardParam, a later Back to the scene being left gets null unless Back is
                // given a parameter.
                this.paramStack.Push(discardParam ? null : this.previousParameter);
            }

            this.currentSubScene = scene;
        };

        if (this.currentSceneType == SceneType.MainScene)
        {
            this.onLoadComplete += () => this.mainSceneStack.Push(this.currentScene);
        }

        this.previousParameter = this.LoadParameter;
        this.LoadParameter = loadParameter;

        this.LoadingSubScene = scene;
        this.loadStart(scene.ToString());

    }

    /// <summary>
    /// Parameterを指定して戻る
    /// </summary>
    /// <param name="loadParameter">戻り先に渡す引数</param>
    public void Back(ISceneLoadParameter loadParameter = null)
    {
        Scene scene;

        if (this.backLocation.Count == 0)
        {
            //戻るシーンがない場合はマイページかタイトル
            this.LoadScene(Donuts.Common.SingletonBase<Player>.Instance.IsLoggedIn ? Scene.MyPage : Scene.Title);
            return;
        }

        var backScene = this.backLocation.Peek();

        this.previousParameter = this.LoadParameter;
        // The recorded parameter is used unless the caller supplies one; entries are only peeked
        // here and popped on completion, so an aborted Back keeps its history.
        this.LoadParameter = this.paramStack.Peek();

        this.LoadingSubScene = backScene;

        if (loadParameter != null)
        {
            this.LoadParameter = loadParameter;
        }

        this.onLoadComplete += () =>
        {
            this.currentSubScene = backScene;
            this.backLocation.Pop();
            this.paramStack.Pop();
        };

        if (backScene == SubScene.MainScene)
        {
            // A main-scene entry reloads only MyPage or Scout. For any other main scene the
            // pending handlers run at once to pop this entry and its main scene without loading,
            // and Back recurses to the entry before it; e.g. with history A then MainScene over a
            // stacked main scene other than MyPage or Scout, the MainScene entries are popped and
            // A is loaded.
            scene = this.mainSceneStack.Peek();

            this.onLoadComplete += () => this.currentScene = this.mainSceneStack.Pop();

            if (scene == Scene.MyPage)
            {
                this.onLoadComplete += this.ClearStack;
            }

            if (scene == Scene.MyPage || scene == Scene.Scout)
            {
                this.loadStart(scene.ToString());
            }
            else
            {
                this.onLoadComplete.Invoke();
                this.onLoadComplete = null;
                this.Back(loadParameter);
            }
        }
        else
        {
            this.loadStart(backScene.ToString());
        }
    }

    public void Redirect(SubScene scene, ISceneLoadParameter loadParameter = null, bool discardParam = false)
    {
        // The indicator and input block are released and the pending load aborted first, so
        // handlers of the interrupted load do not run when the new one completes.
        ConnectingManager.Instance.Deactivate();
        InputBlocker.Instance.ForceRelease();
        AbortLoadScene();

        this.LoadSubScene(scene, loadParameter, discardParam);
    }

    /// <summary>
    /// 戻る時のパラメータを入れ替える
    /// </summary>
    public void ChangeBackParameter(ISceneLoadParameter loadParameter)
    {
        // The new value becomes previousParameter on the next load and so is what gets recorded as
        // the back parameter.
        this.LoadParameter = loadParameter;
    }

    public void AddCurrentSceneObject(GameObject obj)
    {
        this.currentSceneObjects.Add(obj);
    }

    private void destroySubScene()
    {
        //ロードしていたシーンルートオブジェクトを削除
        foreach (var sceneObject in this.currentSceneObjects)
        {
            // Roots already destroyed compare equal to null in Unity and are skipped.
            if (sceneObject != null)
            {
                Destroy(sceneObject);
            }
        }

        this.currentSceneObjects.Clear();
    }

    private void loadStart(string sceneName)
    {
        ConnectingManager.Instance.Activate();
        InputBlocker.Instance.Block();
        Returner.Instance.ResetBackAction();
        ResourceManager.Instance.ClearCache();
        // Only starts the load; completion is handled in LoadComplete, not here.
        Application.LoadLevelAdditiveAsync(sceneName);
    }

    public void LoadComplete(GameObject subScene)
    {
        this.destroySubScene();

        // Handlers run after the old roots are destroyed and before the new root is registered,
        // then are cleared so they fire once.
        if (this.onLoadComplete != null)
        {
            this.onLoadComplete();
            this.onLoadComplete = null;
        }

        // Abort handlers belong to the finished load, so they are dropped.
        this.OnAbortLoad = null;

        ConnectingManager.Instance.Deactivate();
        InputBlocker.Instance.Release();
        Resources.UnloadUnusedAssets();

        this.AddCurrentSceneObject(subScene);
        this.currentSceneType = SceneType.SubScene;
    }

    public void LoadComplete(MainSceneBase mainScene)
    {
        this.destroySubScene();

        if (this.onLoadComplete != null)
        {
            this.onLoadComplete();
            this.onLoadComplete = null;
        }

        this.OnAbortLoad = null;

        ConnectingManager.Instance.Deactivate();
        InputBlocker.Instance.Release();
        Resources.UnloadUnusedAssets();

        this.currentSceneType = SceneType.MainScene;
        this.AddCurrentSceneObject(mainScene.gameObject);
    }

    /// <summary>
    /// すでに通常シーン表示中、ロード中のときにロード失敗した際の後始末
    /// 通常シーン表示中にロードに失敗した場合、delegteがnullで処理もキャンセルされる
    /// デリゲートをnullにしないと次のロードが失敗するときまた処理を行ってしまう
    /// またCurrent～は更新しない
    /// </summary>
    public void AbortLoadScene()
    {
        this.onLoadComplete = null;
        this.LoadParameter = this.previousParameter;

        if (this.OnAbortLoad != null)
        {
            this.OnAbortLoad();
            this.OnAbortLoad = null;
        }
    }

    public void ClearStack()
    {
        this.backLocation.Clear();
        this.paramStack.Clear();
    }
}
