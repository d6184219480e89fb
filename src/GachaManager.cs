using UnityEngine;
using Donuts.Common;
using Donuts.Network;

/// <summary>
/// Gacha screen; the menus are built from the server's list, and the friend point balance is
/// registered before the nodes are created so their confirm popups show the server's value.
/// </summary>
public class GachaManager : GachaLikeSceneBase
{
	public string CautionMessage { get; private set; }

	void Start()
	{
		var loadParam = SceneManager.Instance.LoadParameter as GachaLoadParameter;
		var request = makeSceneRequest<NetworkModel.ResGachaMain>();

		request.OnSuccess += (res) =>
		{
			CautionMessage = res.cautionMessage;
			ResourceNum.Add(PaymentType.FriendPoint, res.userStatus.friendPoint);

			int firstIndex = loadParam != null ? loadParam.BannerIndex : 0;
			// The tutorial opens on its own gacha (category 1), the only menu left pressable.
			if(TutorialManager.Instance.InTutorial)
			{
				firstIndex = System.Array.FindIndex(res.gachaList, g => g.category == 1);
			}
			if(firstIndex < 0 || firstIndex >= res.gachaList.Length) firstIndex = 0;

			initialize(res.gachaList, firstIndex);
			startTask(() =>
			{
				if(TutorialManager.Instance.InTutorial)
				{
					var node = (GachaMenuNode)menuNodes[firstIndex];
					TutorialManager.Instance.PlayADV(TutorialKind.Gacha, node.ShowTutorialArrow);
				}
			});
		};
		StartCoroutine(request.Connect());
	}
}
