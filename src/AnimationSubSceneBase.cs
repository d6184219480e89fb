/// <summary>
/// A sub scene that only plays an animation: no back or my-page buttons, no triangles. The end can
/// be asked for more than once (a tap and the animation's own end), but onFinish runs only once.
/// </summary>
public abstract class AnimationSubSceneBase : SubSceneBase {
    private bool finished;

    protected override bool isAnimationScene { get { return true; } }

    protected abstract void onFinish();

    protected void finish() {
        if (finished) {
            return;
        }
        finished = true;
        onFinish();
    }
}
