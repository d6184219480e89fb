/*
 * A carousel banner on the my page: SetData shows it, queues its image load on the shared task
 * queue and wires a tap that routes by banner type.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.UnityResourceLoader;

public class MyPageBanner : CarouselNode
{
	public enum Type
	{
		WebView,	//開く
		Gacha,		//ガシャのみ
		EventStage,	//現在対応なし
		Raid,
		Pvp,
	}

	[SerializeField]
	private RawImage img;

	public void SetData(NetworkModel.Banner data, TaskQueue task)
	{
		gameObject.SetActive(true);

		task.EnqueueLoadTexture(data.imgPath, tex =>
		{
			img.texture = tex;
		});

		Button.onClick.AddListener(() =>
		{
			// Gacha and Pvp open their sub-scenes; WebView, EventStage, Raid and any other value
			// fall to the default and open the banner's url in the web view.
			switch ((Type)data.bannerType)
			{
				case Type.Gacha:
					SceneManager.Instance.LoadSubScene(SubScene.Gacha);
					break;
				case Type.Pvp:
					SceneManager.Instance.LoadSubScene(SubScene.PvpTop);
					break;
				default:
					WebViewManager.Instance.Open(data.url);
					break;
			}
		});

		if (data.url.Contains("invite"))
		{
			Player.Instance.SetSession(SessionKey.InviteBannerPath, data.imgPath);
		}
	}
}
