/*
 * Shows a card's standing illustration and a comment bubble, queuing the texture and frame loads
 * on a TaskQueue whose callbacks apply them later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterImage : MonoBehaviour {

	[SerializeField] private RawImage image;
	[SerializeField] private Image commentFrame;
	[SerializeField] private Text comment;



	public string Comment => comment.text;


	public void Initialize(TaskQueue task, long cardId)
	{
		var card = CardMaster.GetOrDefault(cardId);
		task.EnqueueLoadSprite(SpriteID.StandIllustCommentFrame, spr => { commentFrame.sprite = spr; });

		// If the card lookup finds nothing, the image is left as it was.
		if (card != null)
		{
			ShowImage(task, card);
		}
		// The bubble starts hidden until ShowComment, even after its sprite arrives.
		commentFrame.gameObject.SetActive(false);
	}

	public void ShowComment(string text)
	{
		comment.text = text;
		commentFrame.gameObject.SetActive(true);
	}

	public void HideComment()
	{
		commentFrame.gameObject.SetActive(false);
	}


	public void ShowImage(TaskQueue task, CardMaster card)
	{
		// The image turns on only when the load callback runs, not when this is called.
		task.EnqueueLoadTexture(card.GetStandUpIllustFileName(), tex =>
		{
			image.texture = tex;
			image.gameObject.SetActive(true);
		});
	}

	public void HideImage()
	{
		image.gameObject.SetActive(false);
	}
}
