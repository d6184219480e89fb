/*
 * Base for full-screen scenes that are shown by sliding them into view, not only by toggling them.
 * Show queues two steps on initTask. The first sets the background and the back and my-page
 * buttons from the overridable properties. The second reports load completion, activates the
 * object, moves it to y 0 and raises onShow. Hide moves the scene back out of view and deactivates
 * it.
 */
using System;
using UnityEngine;

public abstract class MainSceneBase : SceneBase
{
	/// <summary>
	/// 大きめの値を入れてスクロールの画面外に追いやる
	/// </summary>
	private const float FarAway = 10000f;

	protected TaskQueue initTask = new TaskQueue();

	protected event Action onShow;

	protected virtual Background background { get { return Background.None; } }
	protected virtual string backgroundByFileName { get { return null; } }
	protected virtual bool hasBackBtn { get { return false; } }
	protected virtual bool hasMyPageBtn { get { return false; } }

	protected virtual void Awake()
	{
		transform.SetPositionY(FarAway);
	}

	public virtual void Show()
	{
		initTask.Enqueue(() =>
		{
			// A file name takes precedence over the enum background, and in either case the queue
			// moves on to the second step only when the background callback calls Next.
			if (backgroundByFileName != null)
			{
				BackgroundManager.Instance.SetBackground(backgroundByFileName, () => initTask.Next());
			}
			else
			{
				BackgroundManager.Instance.SetBackground(background, () => initTask.Next());
			}
			BackgroundManager.Instance.DeactivateTriangles();
			Returner.Instance.Deactivate();
			Returner.Instance.Deactivate();
			if (hasBackBtn)
			{
				Returner.Instance.ActivateBackButton();
			}
			if (hasMyPageBtn)
			{
				Returner.Instance.ActivateMyPageButton();
			}
			TitleDisplayManager.Instance.Deactivate();
		});
		initTask.Enqueue(() =>
		{
			SceneManager.Instance.LoadComplete(this);

			gameObject.SetActive(true);
			transform.SetPositionY(0f);

			if (onShow != null)
				onShow();
		});

		initTask.Start();
	}

	public virtual void Hide()
	{
		transform.SetPositionY(FarAway);
		gameObject.SetActive(false);
	}
}
