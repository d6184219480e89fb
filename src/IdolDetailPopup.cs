/*
 * Popup for idol details. Initialisation keeps the IdolDetailPopupManager found on main so callers
 * can fill it.
 */
using UnityEngine;
using NetworkModel;
using Donuts.Common;

public class IdolDetailPopup : BasePopUp<IdolDetailPopup> {
	private const float SellButtonMarginY = 34;
    public IdolDetailPopupManager Manager { get; private set; }

	protected override void initialize() {
		base.initialize();
		Manager = main.GetComponent<IdolDetailPopupManager>();
		setCloseButton(false);

		if(SingletonBase<TutorialManager>.Instance.InTutorial) setUnderAdvOrder();
	}

	public void ShowImmediatelyWithSellButton() {
		// The sell variant shows immediately, moves main 34 units along y to make room, and then
		// reveals the sell button.
		ShowImmediately(false);
		main.transform.Translate(new Vector3(0, SellButtonMarginY, 0));
		Manager.ShowSellButton();
	}
}
