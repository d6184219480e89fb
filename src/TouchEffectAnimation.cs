/*
 * Plays a tap effect: each enable restarts the alpha and scale tweens, and the alpha tween
 * finishing deactivates the object, so enabling it again replays it.
 */
using UnityEngine;

public class TouchEffectAnimation : MonoBehaviour
{
    [SerializeField]
    uTools.uTweenAlpha alpha;

    [SerializeField]
    uTools.uTweenScale scale;

    void Awake()
    {
        // タップ演出終了
        alpha.onFinished.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    void OnEnable()
    {
        // 複数回のBeginに対応
        alpha.enabled = true;
        scale.enabled = true;

        alpha.Replay();
        scale.Replay();
    }
}
