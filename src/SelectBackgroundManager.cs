/*
 * Builds a carousel of the player's backgrounds inside an overlay panel. Tapping the overlay or
 * choosing a background hides the panel, and a choice also saves its id under BackgroundID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Donuts;

public class SelectBackgroundManager : MonoBehaviour
{
	[SerializeField]
	private Carousel carousel;
	[SerializeField]
	private SelectBackgroundNode nodeBase;

	[SerializeField]
	private Button overlay;

	public void Initialize(TaskQueue queue)
	{
		overlay.onClick.AddListener(()=>gameObject.SetActive(false));
		var nodeList = new List<SelectBackgroundNode>();
		foreach(var bg in Player.Instance.Backgrounds)
		{
			var node = Instantiate(nodeBase);
			node.Initiallize(queue, bg, id => {
				gameObject.SetActive(false);
				SaveManager.SetInt("BackgroundID", (int)id);
			});
			nodeList.Add(node);
		}
		// Destroys the template after cloning, so only the clones go to the carousel, which starts
		// at index 0.
		Destroy(nodeBase.gameObject);
		carousel.Initialize(nodeList.ToArray(), 0, false, Carousel.MoveDir.None);
	}
}
