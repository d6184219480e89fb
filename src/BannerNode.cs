/*
 * Banner holds one entry's image file name, loaded texture, target sub-scene and pickup callback.
 * BannerNode shows that texture and reacts to Carousel's pickup changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

/// <summary>
/// 輪ドロデータ
/// </summary>
public class Banner
{
	public Banner(string fileName, SubScene targetScene, Action onPickup)
	{
		this.FileName = fileName;
		this.TargetScene = targetScene;
		this.OnPickup = onPickup;
	}

	public string FileName{ get; private set; }
	public SubScene TargetScene{ get; private set; }
	public Action OnPickup{ get; set; }
	public Texture Texture{ get; set; }
}

/// <summary>
/// 輪ドロくん
/// </summary>
public class BannerNode : CarouselNode
{
	[SerializeField] RawImage image;
	[SerializeField] Image pickupImage;

	Banner data;

	public void SetData(Banner data)
	{
		this.data = data;
		this.gameObject.SetActive (true);
		this.image.texture = data.Texture;
		// Carousel.Initialize later adds its centring listener to this same Button. Tapping a side
		// banner therefore only centres it, since its pickup image is still disabled here. A tap
		// on the pickup node loads the target scene.
		this.Button.onClick.AddListener (() => 
		{
			if (pickupImage.enabled)
			{
				SceneManager.Instance.LoadSubScene (data.TargetScene);
			}
		});
	}

	public override void Pickup()
	{
		this.data.OnPickup.Invoke ();
		this.pickupImage.enabled = true;
	}

	public override void RemovePickup()
	{
		this.pickupImage.enabled = false;
	}
}
