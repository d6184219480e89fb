/*
 * Shows the before and after voltage on the result screen. When the two differ, it also shows an
 * up or down panel with the absolute difference; for example, 1200 to 1150 shows the down sprite
 * and 50.
 */
using Donuts;
using UnityEngine;

/// <summary>
/// リザルト画面に表示するボルテージ差分表示UI
/// </summary>
public class PvpResultBeforeAfter : MonoBehaviour
{
	[SerializeField] private ImageString before;
	[SerializeField] private ImageString after;
	[SerializeField] private ImageString diff;

	[SerializeField] private UnityEngine.UI.Image diffPanel;
	[SerializeField] private Sprite upSprite;
	[SerializeField] private Sprite downSprite;


	public void SetData(long beforeNum, long afterNum)
	{
		before.Initialize(ImageString.Type.LiveStageScore30);
		before.SetText(beforeNum);
		
		after.Initialize(ImageString.Type.LiveStageScoreBlue);
		after.SetText(afterNum);

		// 差がない場合は早期リターン
		if (beforeNum == afterNum)
		{
			return;
		}
		
		// Only reached when the values differ, so this picks down exactly when beforeNum is
		// larger.
		diffPanel.sprite = beforeNum >= afterNum ? downSprite : upSprite;
		diffPanel.enabled = true;

		diff.Initialize(ImageString.Type.LiveStageUnit);
		diff.SetText(Mathf.Abs(beforeNum - afterNum));
	}
}
