/*
 * Shows itself during initialisation and hands result data to the child list manager, which builds
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeverTimeResultListPopup : BasePopUp<FeverTimeResultListPopup> {
	protected override void initialize() {
		setCloseButton(false);
		Show();
		base.initialize();
	}
	
	public void ShowList(List<FeverTimeResultListData> listData) {
		GetComponentInChildren<FeverTimeResultListManager>().MakeList(listData);
	}
}
