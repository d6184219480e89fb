/*
 * Lesson menu sub-scene. It puts a message bar and a status bar on the sub-scene canvas and fills
 * a banner carousel with four banners. They lead to group lesson, special lesson, item production
 * and sell. The carousel starts at the banner index stored in the ProduceLesson session,
 * defaulting to 0.
 */
using Donuts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProduceLessonManager : SubSceneBase
{
	[SerializeField]
	private Canvas subSceneCanvas;

    /// <summary>
    /// Selection cap, also used by the sell screen for check all, its status bar and its over-limit
    /// error.
    /// </summary>
    public const int MaxSelectNumber = 30;

    protected override Title title
    {
        get
        {
            return Title.ProduceLesson;
        }
    }

    [SerializeField]
    private BannerCarousel carousel;
    
	void Start ()
	{
		// Assigned in the creation callback; the banner actions read it later, so they rely on
		// that callback having run.
		MessageBar msgBar = null;
		MessageBar.CreateInstance (initTask, m => 
        {
            msgBar = m;
            msgBar.transform.SetParent(subSceneCanvas.transform, false);
        });

		StatusBar.CreateInstance (initTask, s =>
		{
			s.transform.SetParent(subSceneCanvas.transform, false);
            s.AddItem(StatusItem.Type.Members, Player.Instance.UserCardList.Length, Player.Instance.UserStatus.maxCardNum);
            s.AddItem(StatusItem.Type.PossesedG, Player.Instance.UserStatus.money);
        });

        Func<int, System.Action> updateAction = id => () =>
        {
            // Each banner shows the group lesson's message plus its index, so the order of banners
            // must match the message IDs.
            msgBar.UpdateText(MessageID.ProduceLessonMessageGroupLesson + id);
        };

        var index = Player.Instance.GetSession(SessionKey.ProduceLesson, 0, true);

        carousel.SetData(initTask, index, new Banner[]
        {
            new Banner("banner_group.png", SubScene.GroupLesson,updateAction(0)),
            new Banner("banner_special.png", SubScene.SpecialLesson,updateAction(1)),
            new Banner("banner_item.png", SubScene.ItemProduceCardSelect,updateAction(2)),
            new Banner("banner_sell.png", SubScene.Sell,updateAction(3))
        });
        
        startTask(null);

	}
}
