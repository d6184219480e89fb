/*
 * Queues one texture load per banner on the TaskQueue, then a step that clones a node and an
 * indicator dot for each banner and passes the nodes to the Carousel. That step also hides the
 * template dot and advances the queue. Each banner's OnPickup is extended so that becoming the
 * pickup highlights its dot, shows an arrow only on sides that have a neighbour, and stores its
 * index in the player session.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using Donuts.Common;

public class BannerCarousel : MonoBehaviour
{
	[SerializeField] private Carousel carousel;
	[SerializeField] private BannerNode nodeBase;
	[SerializeField] private Image dotBase;
	[SerializeField] private Sprite dotNormal;
	[SerializeField] private Sprite dotPickup;
	[SerializeField] private GameObject leftArrow;
	[SerializeField] private GameObject rightArrow;

	public void SetData(TaskQueue task, int pickUpIndex, params Banner[] datas)
	{
		datas.ForEach(d => 
		{
			task.EnqueueLoadTexture(d.FileName, tex => d.Texture = tex);
		});
		task.Enqueue(() => 
		{
			var dots = new List<Image>();
			// ToArray runs every Select lambda before Initialize, so the dots list is complete
			// when Initialize calls Pickup on the starting node.
			carousel.Initialize(datas.Select(data =>
			{
				var dot = Instantiate(dotBase);
				dot.transform.SetParent(dotBase.transform.parent);
				dots.Add(dot);
				data.OnPickup += () =>
				{
					dots.ForEach(d => d.sprite = dotNormal);
					dot.sprite = dotPickup;
					var i = dots.FirstIndexOf(d => d == dot);
					leftArrow.SetActive(i != 0);
					rightArrow.SetActive(i != dots.Count - 1);
					Player.Instance.SetSession(SessionKey.ProduceLesson, i);
				};

				var node = Instantiate(nodeBase);
				node.SetData(data);
				node.transform.SetParent(nodeBase.transform.parent);
				return node;
			}).ToArray(), pickUpIndex);
			dotBase.gameObject.SetActive(false);
			task.Next();
		});
	}
}
