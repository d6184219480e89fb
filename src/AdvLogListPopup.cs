/*
 * Keeps a reusable log popup that survives hiding, gathers entries through AddData, and scrolls to
 * the newest entry each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvLogListPopup : BasePopUp<AdvLogListPopup>
{
	private AdvLogScrollView scrollView;

	protected override void initialize()
	{
		// Releases the input block from CreateInstance now rather than when the show slide ends.
		releaseShowBlock();
		
		// The popup and its list persist across Hide, so the caller has to destroy it.
		destroyOnHide = false;
		setCloseButton(false);

		scrollView = GetComponentInChildren<AdvLogScrollView>();
		scrollView.MakeList();
	}
	
	public override void Show()
	{
		scrollView.ToBottom();
		base.Show();
	}

	public void AddData(AdvLogListData data)
	{
		scrollView.AddData(data);
	}
}
