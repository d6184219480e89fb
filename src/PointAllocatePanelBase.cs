/*
 * Base for a point-allocation row. It holds the plus, minus and allocate-all buttons and the two
 * text fields that subclasses update, and binds caller-supplied actions to the buttons.
 */
using UnityEngine;
using Donuts.Common;
using NetworkModel;
using Donuts.Network;
using System;
using UnityEngine.UI;

public class PointAllocatePanelBase : AddTakeButtonBase
{
    private const long LongTapCommandTimeSpan = 50;
    private const int LongTapCommandSkipTime = 4;
	[SerializeField]
	protected CanvasButton plusButton;
	[SerializeField]
	protected CanvasButton minusButton;
	[SerializeField]
	protected CanvasButton allocateAllButton;
	[SerializeField]
	protected Text resultText;
	[SerializeField]
	protected Text addText;

	public void InitializeButtonAction (Action plus, Action minus, Action allocateAll)
	{
		plusButton.SetType (CanvasButton.Type.Plus);
		minusButton.SetType (CanvasButton.Type.Minus);
		allocateAllButton.SetType (CanvasButton.Type.AllocateAll);
		
		plusButton.ButtonTapped += plus;
		minusButton.ButtonTapped += minus;
		allocateAllButton.ButtonTapped += allocateAll;
        // Only plus and minus are also registered with the inherited addLongTapEvent; allocate-all
        // responds to ButtonTapped alone.
        addLongTapEvent(minusButton.GetComponent<Button>(), minus);
        addLongTapEvent(plusButton.GetComponent<Button>(), plus);
	}
	
}
