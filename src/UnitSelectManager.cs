/*
 * Builds the unit select scene in order: a message bar, then the unit list, then the tutorial
 * hook. The list step calls Next only when MakeSelectList reports it is done.
 */
using UnityEngine;

public class UnitSelectManager : SubSceneBase
{
	[SerializeField]
	Canvas canvas;

    [SerializeField]
	UnitSelectListManager	listManager;

	[SerializeField]
	UnitSelectTutorial unitSelectTutorial;

	protected override Title title { get { return Title.UnitSelect; } }
	protected override Background background { get { return Background.WhiteOneStripeBlue; } }

void Start()
{
	MessageBar.CreateInstance(initTask, m =>
		{
			m.transform.SetParent(canvas.transform, false);
			m.UpdateText(MessageManager.GetMessage(MessageID.UNIT_SELECT_01));
		});

	initTask.Enqueue(() =>
		{
			listManager.MakeSelectList(initTask.Next);
		});

	startTask(() => 
	{
		unitSelectTutorial.SceneLoaded();
	});
}
}
