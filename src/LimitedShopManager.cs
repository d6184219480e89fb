/*
 * Loads the limited-shop scene: its button returns to the regular shop, and once the limited-shop
 * request succeeds, the item list is passed to initialize before startTask runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;
using Donuts.Network;

public class LimitedShopManager : GachaLikeSceneBase
{
    [SerializeField]
    private Button shopButton;
	
	void Start()
		{
		shopButton.AddTapSE();
		shopButton.onClick.AddListener(() => SceneManager.Instance.LoadSubScene(SubScene.Shop, null));

        var request = makeSceneRequest<NetworkModel.ResShopLimitedMain>();

		request.OnSuccess += (res) =>
		{
			initialize(res.shopLimitedItemList, 0);
			startTask();
		};
		StartCoroutine(request.Connect());
	}
}
