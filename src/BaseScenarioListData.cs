/*
 * Base for scenario list entries: it holds the selection flags, the display fields and a
 * screenshot texture. Subclasses fill the screenshot in PreLoad and supply fileName, which
 * OnDecide passes to AdvPlayer so the script plays once the player is created.
 */
using UnityEngine;
using Donuts;

public abstract class BaseScenarioListData : IListData
{
	public bool IsSelected { get; set; }
	public bool IsPickuped { get; set; }

	public long Id { get; protected set; }
	public string Number { get; protected set; }
	public string Title { get; protected set; }
	public Texture2D ScreenShot { get; protected set; }

	/// <summary>
	/// Empty by default, so any subclass whose entry plays a script must override it.
	/// </summary>
	protected virtual string fileName { get { return string.Empty; } }

	public abstract void PreLoad(TaskQueue queue);

	public virtual void OnDecide()
	{
		AdvPlayer.CreateInstance(fileName, player =>
		{
			player.Play(true, true, AdvPlayer.SkipType.Normal);
		});
	}

	public void UnLoad()
	{
		if (ScreenShot != null)
		{
			ScreenShot = null;
		}	
	}
}
