/*
 * Puts the checkmark texture on each node's direct child named CheckMark, which must exist and
 * carry a RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼントリストスクロールリスト
/// </summary>
public class PresentScrollList : ScrollListBase<PresentListData>
{
	#region public methods

	public void SetCheckMarkTexture(Texture2D texture)
	{
		foreach (var n in this.nodeInstances)
		{
			n.transform.Find("CheckMark").GetComponent<RawImage>().texture = texture;
		}
	}

	#endregion
}
