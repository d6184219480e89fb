/*
 * On each data change, loads the card's texture at the shared scale and shows the image once it
 * arrives.
 */
using UnityEngine;

public class UnitEditGroupCard : UnitEditCardBase
{
	protected override void onChangeData()
	{
		ResourceManager.Instance.LoadTexture(Data.Master.GetCardFileName(), tex =>
		{
			myImage.texture = tex;
			myImage.enabled = true;
		}, CardMemoryCalclator.Scale);
	}
}
