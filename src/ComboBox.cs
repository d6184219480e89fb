/*
 * Shows the current choice of a sort or filter menu as a sprite and lets the user pick another one
 * from a popup. Initialize builds the item list for one category and sets the starting item.
 * Setting Item swaps the sprite and raises OnItemChange, which is how owners learn of every
 * change, including the first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

using Donuts.Common;
using NetworkModel;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// カード選択メニュー上のコンボボックス.
/// </summary>
public class ComboBox : MonoBehaviour
{
	// ----------------------
	// Fields
	// ----------------------

	/// <summary>
	/// ドロップダウンボタン.
	/// </summary>
	[SerializeField]
	Button button;

	/// <summary>
	/// 現在の状態表示用画像.
	/// </summary>
	[SerializeField]
	Image img;

	/// <summary>
	/// アイテムの画像.
	/// </summary>
	[SerializeField]
	Sprite[] sprites;

	/// <summary>
	/// ドロップダウンから選べるアイテムのリスト.
	/// </summary>
	List<ComboBoxItem> items = new List<ComboBoxItem>();

	/// <summary>
	/// 現在表示しているアイテム.
	/// </summary>
	ComboBoxItem item;

	// ----------------------
	// Event
	// ----------------------

	/// <summary>
	/// コンボボックス値変更イベント.
	/// </summary>
	public Action<ComboBoxItem> OnItemChange;

	// ----------------------
	// Property
	// ----------------------

	/// <summary>
	/// 現在表示しているアイテム(setterでイベントを発行、getterから呼び出す時も比較用のデフォルト値を用いた方がいい).
	/// </summary>
	public ComboBoxItem Item
	{
		get
		{
			return item;
		}
		set
		{
			// Assigning the current item again changes nothing and raises no event; the first
			// assignment, from null, always raises it.
			if (item == value) return;
			item = value;
			img.sprite = item.Sprite;
			img.SetNativeSize();

			if (OnItemChange != null)
			{
				OnItemChange(item);
			}
		}
	}

	/// <summary>
	/// チュートリアル中でない場合、ボタンを有効化させる.
	/// </summary>
	/// <param name="category">選べるアイテムのカテゴリ.</param>
	/// <param name="defaultType">最初に表示するアイテム.</param>
	public void Initialize(ComboCategory category, ComboType defaultType)
	{
		button.interactable = !SingletonBase<TutorialManager>.Instance.InTutorial;

		foreach (ComboType type in Enum.GetValues(typeof(ComboType)))
		{
			if (type.GetCategory().Contains(category))
			{
				string typeStr = type.ToString();
				// Each item's sprite is the one named exactly like its ComboType value; First
				// throws if no sprite matches.
				items.Add(new ComboBoxItem(type, sprites.First((s) => s.name == typeStr)));
			}
		}

		// defaultType must belong to the category, otherwise First throws.
		Item = items.First(i => i.Type == defaultType);
	}

	/// <summary>
	/// ドロップダウンボタンが押された際のメソッド（ドロップダウンの生成まで行う）.
	/// </summary>
	public void OnClick()
	{
		BasePopUp<SortPopup>.CreateInstance((popup) =>
		{
			var manager = popup.GetComponentInChildren<SortPopupManager>();
			manager.OnSelect += (selectedItem) =>
			{
				// This goes through the setter, so choosing the same item closes the popup without
				// raising OnItemChange.
				Item = selectedItem;
				popup.HideImmediately();
			};

			manager.Initialize(Item.Type, items);
			popup.ShowImmediately(true);

			SoundManager.Instance.PlaySE(SE.ButtonTap);
		}, PopUpAlphaType.Light);
	}
}
