/*
 * One carousel node for a library card. SetData queues the texture and new-mark loads on the given
 * task. It also wires a click that opens the idol detail popup only when the node is picked up and
 * the card is displayable. Pickup and RemovePickup switch that state and the image tint.
 */
using UnityEngine;
using NetworkModel;
using Donuts.Common;

using UnityEngine.UI;

public class LibraryCardNode : CarouselNode
{
	[SerializeField]
	private RawImage image;
	[SerializeField]
	private Image newIcon;

	private readonly Color NoPickupColor = new Color(0.8f, 0.8f, 0.8f);

	private bool isPickuped;
	
	public void SetData(TaskQueue task, LibraryCard card)
	{
		// master stays null for cards with displayFlg off, which makes the click do nothing.
		CardMaster master = null;

		if(card.displayFlg)
		{
			master = CardMaster.GetByPK(card.cardId);
			
			task.EnqueueLoadTexture(master.GetCardFileName(), (tex) =>
			{
				image.texture = tex;
			});
		}
		
		image.color = NoPickupColor;
		
		if(card.newFlg)
		{
			task.EnqueueLoadSprite(SpriteID.NewMark, s =>
			{
				newIcon.sprite = s;
				
			});
			
			newIcon.gameObject.SetActive(true);
		}
		
		Button.onClick.AddListener(delegate
		{
			if(isPickuped && master != null)
			{
				// Input stays blocked until the popup has its master set and is shown.
				InputBlocker.Instance.Block();
				BasePopUp<IdolDetailPopup>.CreateInstance(popup =>
				{
					popup.Manager.SetMaster (master, () =>
					{
						popup.Show();
						InputBlocker.Instance.Release();
					});
				});
			}

		});
		
		gameObject.SetActive(true);
	}
	
	
	public override void Pickup()
	{
		isPickuped = true;
		image.color = Color.white;
	}

	public override void RemovePickup()
	{
		isPickuped = false;
		image.color = NoPickupColor;
	}
}
