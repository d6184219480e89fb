/*
 * Base for the top-screen panels. Each subclass fills itself from the ResTeamBattleMain response
 * in Initialize, using the shared task queue. Show and Hide fade every child CanvasRenderer and
 * the title image over FadeTime seconds. Input is blocked through InputBlocker while a fade runs,
 * or the change is applied at once when isImmidiately is true.
 */
using System;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// TOP画面
/// </summary>
public abstract class PerforMatchTopBase : MonoBehaviour
{
	protected const float FadeTime = 0.2f;
	protected const string FilePath = "PerforMatch/top/";

	private CanvasRenderer[] renderers;
	/// <summary>
	/// Built on first access, inactive children included. Renderers added to the hierarchy after
	/// that first call are not in the cached array.
	/// </summary>
	public CanvasRenderer[] CanvasRenderers { get { return renderers ?? (renderers = GetComponentsInChildren<CanvasRenderer>(true)); } }
    public bool isShow { get; private set; }
    [SerializeField]
    protected Image title;
    [SerializeField]
    private Sprite titleTexture;

    public abstract void Initialize(TaskQueue task, ResTeamBattleMain res);

	public virtual void Show(bool isImmidiately = false)
	{
        isShow = true;        
		gameObject.SetActive(true);
        // The title image is shared with other panels, so each Show puts this panel's own sprite
        // and native size back.
        title.sprite = titleTexture;
        title.SetNativeSize();

        if (!isImmidiately)
		{
			InputBlocker.Instance.Block();
			// The fade from 0 to 1 releases the input block in its completion callback, which
			// balances the Block call above.
			var config = new CanvasRendererFadeConfig(0, 1, FadeTime, this, () =>
			{
				InputBlocker.Instance.Release();
			});

			CanvasRenderers.ForEach(r => r.FadeAlpha(config));
			title.canvasRenderer.FadeAlpha(config);
		}
		else
		{
			CanvasRenderers.ForEach(r => r.SetAlpha(1));
			title.canvasRenderer.SetAlpha(1);
		}

	}
	/// <summary>
	/// The callback runs only after the panel has been deactivated. In the animated case that
	/// happens FadeTime seconds later, after a wait coroutine started here.
	/// </summary>
	public virtual void Hide(Action onShow = null, bool isImmidiately = false)
	{
        isShow = false;
		if (!isImmidiately)
		{
			InputBlocker.Instance.Block();
			// This fade has no callback. The release and deactivation wait on a separate coroutine
			// of the same length instead.
			var config = new CanvasRendererFadeConfig(1, 0, FadeTime, this, null);
			CanvasRenderers.ForEach(r => r.FadeAlpha(config));
			title.canvasRenderer.FadeAlpha(config);

			StartCoroutine(GameUtility.WaitSeconds(() =>
			{
				InputBlocker.Instance.Release();
				gameObject.SetActive(false);
				if (onShow != null) onShow();
			}, FadeTime));
		}
		else
		{
			CanvasRenderers.ForEach(r => r.SetAlpha(0));
			title.canvasRenderer.SetAlpha(0);
			gameObject.SetActive(false);
			if (onShow != null) onShow();
		}
	}
}
