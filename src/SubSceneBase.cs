/*
 * Base for sub scenes that run a two-step start-up on initTask. Overridable properties choose the
 * background, triangles, title, BGM and navigation buttons. startTask queues one step that applies
 * them and one that reveals the scene, then starts the queue. Awake parks the scene far up until
 * the reveal step moves it back to Y = 0.
 */
using Donuts.Common;
using DG.Tweening;
using UnityEngine;

public class SubSceneBase : SceneBase {
    private const float FarAway = 10000f;
    /// <summary>
    /// Shared with subclasses. Steps queued with Enqueue in these files move it on by calling Next,
    /// either directly or through a completion callback.
    /// </summary>
    protected TaskQueue initTask = new TaskQueue();

    protected virtual bool isOldDesign { get { return true; } }
    protected virtual bool isAnimationScene { get { return false; } }
    protected virtual BgmID bgm { get { return BgmID.MyPage; } }
    protected virtual string bgmByName { get { return null; } }
    protected virtual Background background { get { return isOldDesign ? Background.SubScene : Background.WhiteOneStripeBlue; } }
    protected virtual string backgroundByFileName { get { return null; } }
    protected virtual bool hasTriangles { get { return !isAnimationScene; } }
    protected virtual Title title { get { return Title.None; } }
    protected virtual int titleSubId { get { return 0; } }
    protected virtual bool titleHasCircle { get { return true; } }
    protected virtual Title firstViewId { get { return title; } }
    /// <summary>
    /// Back and my-page buttons appear only on old-design scenes that are not animation scenes.
    /// </summary>
    protected virtual bool hasBackBtn { get { return isOldDesign && !isAnimationScene; } }
    protected virtual bool hasMyPageBtn { get { return isOldDesign && !isAnimationScene; } }

    protected virtual void Awake() {
        transform.SetPositionY(FarAway);
    }

    protected void startTask(System.Action animationAction = null) {
        initTask.Enqueue(() => {
            if (hasTriangles) {
                SingletonMonoBehaviour<BackgroundManager>.Instance.ActivateTriangles();
            } else {
                SingletonMonoBehaviour<BackgroundManager>.Instance.DeactivateTriangles();
            }

            // The returner is reset first, then each flag below turns its own button back on.
            SingletonMonoBehaviour<Returner>.Instance.Deactivate();

            if (hasBackBtn) {
                SingletonMonoBehaviour<Returner>.Instance.ActivateBackButton();
            }

            if (hasMyPageBtn) {
                SingletonMonoBehaviour<Returner>.Instance.ActivateMyPageButton();
            }

            if (title != Title.None) {
                SingletonMonoBehaviour<TitleDisplayManager>.Instance.Activate(title, titleSubId, titleHasCircle);
            } else {
                SingletonMonoBehaviour<TitleDisplayManager>.Instance.Deactivate();
            }

            if (backgroundByFileName != null) {
                // SetBackground receives initTask.Next as its completion callback, so the reveal
                // step waits for the background. The BGM call below does not wait.
                SingletonMonoBehaviour<BackgroundManager>.Instance.SetBackground(backgroundByFileName, initTask.Next);
            } else {
                SingletonMonoBehaviour<BackgroundManager>.Instance.SetBackground(background, initTask.Next);
            }

            if (bgmByName != null) {
                SoundManager.Instance.PlayBGM(bgmByName, false);
            } else {
                SoundManager.Instance.PlayBGM(bgm);
            }
        });

        initTask.Enqueue(() => {
            // Moves the scene back from the height it was parked at in Awake.
            transform.SetPositionY(0f);
            SingletonMonoBehaviour<SceneManager>.Instance.LoadComplete(this.gameObject);

            if (animationAction != null) {
                animationAction();
            }

            this.StartChildTween();

            if (firstViewId != Title.None) {
                AdvPlayer.CheckFirstView((int)firstViewId);
            }
        });

        initTask.Start();
    }
}
