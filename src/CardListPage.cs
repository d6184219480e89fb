/*
 * Runs a card list screen. CreateInstance queues prefab creation, lets the caller adjust settings,
 * then wires the sort and filter combo boxes to the list manager and fills the list from user
 * cards. Each combo change stores the new choice, applies it and reloads the list. Picking a card
 * fills the info panel when that panel is shown. CardMemoryCalclator separately works out how much
 * each side of the card images must shrink to keep their estimated memory within a share of device
 * RAM.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using NetworkModel;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// カード一覧画面.
/// </summary>
public class CardListPage : MonoBehaviour
{
	// ----------------------
	// Fields
	// ----------------------

	/// <summary>
	/// カード一覧オブジェクト.
	/// </summary>
	public CardListManager ListManager;

	/// <summary>
	/// ソート機能選択コンボボックス.
	/// </summary>
	[SerializeField]
	ComboBox order;

	/// <summary>
	/// フィルター機能選択コンボボックス.
	/// </summary>
	[SerializeField]
	ComboBox filter;

	/// <summary>
	/// カード情報パネル.
	/// </summary>
	[SerializeField]
	CardListInfo info;

	/// <summary>
	/// 制限の助言.
	/// </summary>
	[SerializeField]
	Image advice;

	// ----------------------
	// Property
	// ----------------------

	/// <summary>
	/// フィルターの種類（省略いたしましてまとめてフィルターと呼びます）.
	/// </summary>
	public ComboCategory FilterCategory { get; set; }

	/// <summary>
	/// カード情報パネルを表示するか.
	/// </summary>
	public bool ShowInfoPanel { get; set; }

	// ----------------------
	// UnityEvent
	// ----------------------

	void Awake()
	{
		// These are defaults that initAction in CreateInstance can override, because Initialize
		// reads them afterwards.
		ListManager.Config = new CardListSelectConfig();
		FilterCategory = ComboCategory.NormalFilter;
		ShowInfoPanel = true;
	}

	// ----------------------
	// Public Method
	// ----------------------
	/// <summary>
	/// カード一覧画面を生成する.
	/// </summary>
	/// <param name="cards">初期化で載せたいカードのリスト.</param>
	/// <param name="initAction">インスタンス生成直後に行いたいアクション.</param>
	/// <param name="firstSelectedCards">最初から選択済みにしたいカード.</param>
	public static void CreateInstance(TaskQueue task, IEnumerable<UserCard> cards, Action<CardListPage> initAction, IEnumerable<UserCard> firstSelectedCards = null)
	{
		task.Enqueue(() =>
		{
			ResourceManager.Instance.InstantiatePrefab<CardListPage>("CardListPage", (obj) =>
			{
				// The order matters: the caller's settings come first, then Initialize wires the
				// combos using them. MakeList gets task.Next, so the queue moves on once the list
				// manager calls it back.
				initAction(obj);
				obj.Initialize();
				obj.MakeList(cards, task.Next, firstSelectedCards);
			});
		});
	}

	/// <summary>
	/// コンボボックスの初期化
	/// </summary>
	public void Initialize()
	{
		if (ShowInfoPanel)
		{
			info.gameObject.SetActive(true);
			ListManager.OnPickuped += info.SetData;
			// This is subscribed before filter.Initialize, so the first filter assignment already
			// clears the info panel.
			filter.OnItemChange += _ => ClearInfo();
		}

		// ソート機能.
		order.Initialize(ComboCategory.Order, ListManager.LoadCombo(ComboCategory.Order));
		// The change handler is attached after Initialize, so the initial item triggers no handler
		// here; the order is applied directly instead.
		ListManager.SetOrder(order.Item.GetOrder());
		order.OnItemChange += (item) =>
		{
			ListManager.SetOrder(item.GetOrder());
			ListManager.SaveCombo(item, ComboCategory.Order);
			ListManager.Reload();
		};

		// フィルター機能.
		filter.Initialize(FilterCategory, ListManager.LoadCombo(ComboCategory.NormalFilter));
		ListManager.SetFilter(filter.Item.GetFilter());
		filter.OnItemChange += (item) =>
		{
			ListManager.SetFilter(item.GetFilter());
			ListManager.SaveCombo(item, ComboCategory.NormalFilter);
			ListManager.Reload();
		};
	}

	/// <summary>
	/// カード一覧を生成する.
	/// </summary>
	/// <param name="cards">生成するカードのリスト.</param>
	/// <param name="callback">終了時にコールするアクション.</param>
	/// <param name="firstSelectedCards">最初から選択済みにしたいカード.</param>
	public void MakeList(
		IEnumerable<UserCard> cards, Action callback = null, IEnumerable<UserCard> firstSelectedCards = null)
	{
		ListManager.MakeList(cards
			.Select(c =>
			{
				// A card starts selected when any card in firstSelectedCards has the same
				// userCardId; with a null list, no card starts selected.
				var selected = firstSelectedCards != null && firstSelectedCards.Any(selectedCard => selectedCard.userCardId == c.userCardId);
				return new CardListData(c, ListManager.Config, selected);
			})
			.ToList(), callback);
	}

	/// <summary>
	/// 選択しているカードの詳細を初期化する.
	/// </summary>
	public void ClearInfo()
	{
		info.ClearData();
	}
}

/// <summary>
/// カード一覧画面関連静的クラス.
/// </summary>
public static class CardMemoryCalclator
{
	// ----------------------
	// Fields
	// ----------------------

	const int DefaultSize = 124416; // (288 * 288 *1.5)
	/// <summary>
	/// This is the share of system memory that card images may use.
	/// </summary>
	const float AllowMemoryRate = 0.30f;
	const int DefaultByte = 6;
	const int ResizeByte = 9;
	// ----------------------
	// Property
	// ----------------------

	/// <summary>
	/// 縮小率.
	/// </summary>
	public static float Scale { get; private set; }

	// ----------------------
	// Method
	// ----------------------

	/// <summary>
	/// カード一覧を表示する際にカード画像のメモリに対して、抑えないといけない割合を算出する.
	/// </summary>
	public static void Calclate(List<CardListData> data)
	{
		// Counts distinct cardId values, so several copies of one card count once.
		var num = data.Select(c => c.Card.cardId).Distinct().Count();
		Debugger.Log("枚数: " + num);

		var memory = 0f;

		memory = 729f;
		Debugger.Log("1枚あたりの容量(kB): " + memory);


		// The estimate in MB uses a fixed 729 kB per card; for example, 1000 cards give 729000 /
		// 1024 ≈ 711.9 MB.
		var totalMemory = (memory * num) / 1024f;
		Debugger.Log("総容量(MB): " + totalMemory);

		var deviceTotalMemory = SystemInfo.systemMemorySize;
		Debugger.Log("デバイスの容量(MB): " + deviceTotalMemory);

		// The budget is 30% of system memory, so a 2048 MB device allows 614.4 MB.
		var allow = deviceTotalMemory * AllowMemoryRate;
		Debugger.Log("これくらいには抑えたいって容量(MB): " + allow);
		Debugger.Log("1枚あたりに割ける容量(kB): " + allow / num);

		// An empty list gives an estimate of 0, so Scale stays 1.
		if (allow > totalMemory)
		{
			Debugger.Log("縮小せず!");
			Scale = 1f;
			return;
		}
		else
		{
			totalMemory *= 1.5f;

			// The estimate is first raised by half, then the square root turns the area ratio into
			// a per-side scale: 614.4 / 1067.9 ≈ 0.575, giving Scale ≈ 0.76.
			Scale = Mathf.Sqrt(allow / totalMemory);
			Debugger.Log("1辺の縮小率: " + Scale.ToString());
		}
	}
}
