/*
 * Holds the full set of card entries and builds the visible list by applying an optional filter
 * and then an optional comparison. It then creates the scroll list, refreshes it, or shows a
 * no-card image when nothing remains. MakeList must run first: it stores the data, queues the
 * no-card texture load and then queues Reload on the same TaskQueue. SetFilter and SetOrder only
 * store delegates, which take effect on the next Reload. Pickup and decide events from nodes are
 * passed on to subscribers, and sort and filter choices are saved per sub-scene through
 * SaveManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード一覧のリストマネージャー.
/// </summary>
public class CardListManager : ListManagerBase<CardListData, CardScrollList>
{
	/// <summary>
	/// カードの順序決定のcomparison.
	/// </summary>
	private Comparison<UserCard> comparison;

	/// <summary>
	/// カードのフィルター関数.
	/// </summary>
	private Func<UserCard, bool> filter;

	/// <summary>
	/// 初期データ.
	/// </summary>
	private List<CardListData> allData;

	/// <summary>
	/// カードが存在しない場合のテクスチャ.
	/// </summary>
	[SerializeField]
	private RawImage noCardImage;

	/// <summary>
	/// データ選択時の処理.
	/// </summary>
	public event System.Action<CardListData> OnPickuped = null;

	/// <summary>
	/// データ決定時の処理.
	/// </summary>
	public event System.Action<CardListData> OnDecided = null;

	/// <summary>
	/// データ再読み込み時の処理.
	/// </summary>
	public event System.Action OnReloaded = null;

	/// <summary>
	/// データのフィルター.
	/// </summary>
	public Func<UserCard, bool> Filter
	{
		get { return filter; }
	}

	/// <summary>
	/// 選択可能なデータの数.
	/// </summary>
	public int SelectableDataCount
	{
		get
		{
			// Applies the same filter Reload uses, but to allData, so the count does not depend on
			// the visible list having been rebuilt.
			return filter != null
				? allData.Where(d => filter(d.Card)).Count(d => d.IsSelectable)
				: allData.Count(d => d.IsSelectable);
		}
	}

	/// <summary>
	/// カードがリストに存在しない場合に載せるテクスチャの種類.
	/// </summary>
	public NoCardTextureType NoCardType { get; set; }

	public CardListSelectConfig Config { get; set; }

	/// <summary>
	/// リスト作成.
	/// </summary>
	public void MakeList(List<CardListData> data, System.Action callback)
	{
		allData = data;

		// カードのメモリ使用状況を計算
		CardMemoryCalclator.Calclate(data);

		TaskQueue tq = new TaskQueue();

		// カードが存在しない場合のテクスチャ読み込み.
		string search = "attention_" + new[] { "my_card", "item_produce", "special_lesson" }[(int) NoCardType] + ".png";
		tq.EnqueueLoadTexture(search, tex =>
		{
			noCardImage.texture = tex;
			noCardImage.SetNativeSize();
		});

		tq.Enqueue(() => Reload(callback));

		tq.Start();
	}

	private string getSaveKey(ComboCategory category)
	{
		// The key joins the current sub-scene name, "Card" and the category, so each screen keeps
		// its own choice for each category.
		return SceneManager.Instance.LoadingSubScene + "Card" + category;
	}

	public void SaveCombo(ComboBoxItem item, ComboCategory category)
	{
		SaveManager.SetString(getSaveKey(category), item.Type.ToString());
	}

	public ComboType LoadCombo(ComboCategory category)
	{
		// With nothing saved, order falls back to LvDesc and any other category to
		// All.
		ComboType defaultType = category == ComboCategory.Order ? ComboType.LvDesc : ComboType.All;
		return SaveManager.GetString(getSaveKey(category), defaultType.ToString()).ToEnum<ComboType>();
	}

	public void SetOrder(Comparison<UserCard> comparison)
	{
		this.comparison = comparison;
	}

	public void SetFilter(Func<UserCard, bool> filter)
	{
		this.filter = filter;
	}

	/// <summary>
	/// リロード.
	/// </summary>
	public void Reload(System.Action callback = null, bool resetPickup = true)
	{
		// フィルター.
		listDatas = filter != null
					? allData.Where(d => filter(d.Card)).ToList()
					: allData;

		// 並び替え.
		if (comparison != null)
		{
			// With no filter, listDatas is allData itself, so this sort reorders allData in place.
			listDatas.Sort((a, b) => comparison(a.Card, b.Card));
		}

		// リロード時の処理.
		if (OnReloaded != null)
		{
			OnReloaded();
		}

		// With no entries, the list object is hidden if it has been built, and the callback runs
		// at once.
		if (listDatas.Count == 0)
		{
			if (listObj != null)
			{
				listObj.SetActive(false);
			}

			noCardImage.gameObject.SetActive(true);
			if (callback != null) callback();
		}
		else
		{
			noCardImage.gameObject.SetActive(false);

			// The first non-empty Reload builds the list; later calls reuse it.
			if (listObj == null)
			{
				// リストを作成.
				MakeList(listDatas, callback, 0f, 0f, ScreenManager.CurrentResolution.x, -1f, 0);
			}
			else
			{
				listObj.SetActive(true);

				// With resetPickup false the data goes through SetNewData, which picks up the
				// entry that is already marked as picked up.
				if (resetPickup)
				{
					base.Reload(listDatas, null, true);
				}
				else
				{
					scrollList.SetNewData(listDatas);
				}
			}

			CheckSelectChange();
		}

	}

	public override void OnDecide(CardListData data)
	{
		if (OnDecided != null)
		{
			OnDecided(data);
		}
	}

	public override void OnPickup(CardListData data)
	{
		if (OnPickuped != null)
		{
			OnPickuped(data);
		}

		CheckSelectChange();
	}

	public void CheckAll(int max = int.MaxValue)
	{
		// Passes a predicate that accepts only entries that are selectable and not yet selected.
		CheckAll(max, d=> !d.IsSelected && d.IsSelectable);
	}

	/// <summary>
	/// Removes the selected datas.
	/// </summary>
	public void RemoveSelectedDatas()
	{
		foreach (CardListData data in GetSelectedData())
		{
			allData.Remove(data);
		}

		// Entries are removed from allData, and Reload then rebuilds the filtered and sorted view
		// from it.
		Reload();
	}

	public void ChangeData(CardListData from, UserCard to)
	{
		if (to != null)
		{
			// The new card is added before the old entry is removed, and it is built with Config
			// rather than the old entry's config. Either argument may be null to only add or only
			// remove.
			allData.Add(new CardListData(to, Config));
		}		

		if (from != null)
		{
			allData.Remove(from);
		}

		// Passes resetPickup false so the current pickup stays in place through the swap.
		Reload(null, false);
	}

	public enum NoCardTextureType
	{
		Default,
		ItemProduce,
		SpecialLesson,
	}
}
