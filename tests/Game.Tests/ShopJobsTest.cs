// Jobs J46-J49: shop, coin purchase, gacha and present box, run through the game's own request and Player code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Taps and reads the screen as the start's commands do.</summary>
static class Taps
{
	/// <summary>
	/// Taps the named object, then runs frames until the condition holds (with no condition it
	/// passes at once) and fails with the host log if it never does. It then waits up to 5 for a
	/// load, runs 10 more frames, and fails if any exception was logged.
	/// </summary>
	public static void Tap(string name, Func<bool> until = null)
	{
		BootHost.Program.Tap(name);
		Assert.True(Host.RunUntil(until ?? (() => true)), Host.Log());
		// The result is ignored, so a tap that loads nothing passes once the wait runs out.
		Host.RunUntil(Host.Loaded, 5f);
		Host.RunFrames(10);
		Assert.Empty(Host.Exceptions());
	}

	public static bool Shows(string text)
	{
		// Only an exact match of the whole text counts, and only on enabled Text components of
		// active objects, so "Item 1" does not match "Item 1 x10".
		return EngineLoop.LiveObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Text>())
			.Any(t => t.isActiveAndEnabled && t.text == text);
	}
}

public class J46_ShopTest
{
	[Fact]
	public void QuantityRowBoughtWithCoinsThenTheLimitedShopsItem()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons1", () => Taps.Shows("Item 2"));
		Taps.Tap("0/button", () => Taps.Shows("Item 1 x10"));
		Taps.Tap("0/button", () => Taps.Shows("アイテムを購入します。よろしいですか？"));
		Taps.Tap("button1", () => Taps.Shows("アイテムを購入しました。"));
		// The coin count is read from Player after the reply, not from the screen.
		Assert.Equal(90, Jobs.Player.UserStatus.coin);
		Assert.True(Taps.Shows("4/999"));

		Taps.Tap("backButton", () => Taps.Shows("Item 2"));
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("A stamina set, sold this week only."));
		Taps.Tap("buttonBase(Clone)", () => Taps.Shows("Stamina set\nを購入しますか？\nGachaCostCoin 30"));
		Taps.Tap("button1", () => Taps.Shows("購入が完了しました。\nアイテムはプレゼント箱に届いています。"));
		Assert.Equal(70, Jobs.Player.UserStatus.coin);
	}
}

public class J47_CoinPurchaseTest
{
	[Fact]
	public void UnpaidPurchaseChangesNothingAndApprovedOneIsCheckedConsumedAndCounted()
	{
		Host.Login();
		Taps.Tap("coin", () => Taps.Shows("500 coins"));
		// Setting coins to 1 lets the later check tell a replaced value from an added one: 1 plus
		// 100 would give 101, not 100.
		Host.Set(Jobs.Player.UserStatus, "coin", 1L);

		// No approval is queued, so this purchase fails; the three checks after it show nothing
		// was credited, consumed or kept as a receipt.
		Taps.Tap("purchase 2", () => Taps.Shows("購入処理に失敗しました。時間をおいて、\n通信状態の良い場所で再接続してください。"));
		Assert.Equal(1, Jobs.Player.UserStatus.coin);
		Assert.Empty(PurchaseManager.Instance.ConsumedProducts);
		Assert.False(PurchaseCheckManager.Instance.HasReceipt());

		// Only the next purchase is approved, with this receipt and signature.
		PurchaseManager.Instance.ApproveNextPurchase("receipt-1", "signature-1");
		Taps.Tap("purchase 1", () => PurchaseManager.Instance.ConsumedProducts.Count > 0);
		Assert.Equal("coin_100", PurchaseManager.Instance.ConsumedProducts.Last());
		// The count is 100 rather than 101, so the status from the reply replaced the local value.
		Assert.Equal(100, Jobs.Player.UserStatus.coin);
		Assert.False(PurchaseCheckManager.Instance.HasReceipt());
		// PurchaseManager.Instance is shared, so the list is emptied to keep the empty check above
		// true in later tests.
		PurchaseManager.Instance.ConsumedProducts.Clear();
	}

	[Fact]
	public void ReceiptLeftFromACutCheckIsSentAtTheNextCheck()
	{
		Host.Login();
		Host.Set(Jobs.Player.UserStatus, "coin", 1L);
		// These two saved keys stand for a receipt that an interrupted check left behind, which
		// the next check sends.
		SaveManager.SetString("PurchaseReceipt", "receipt-2");
		SaveManager.SetString("PurchaseSignature", "signature-2");
		bool updated = false, finished = false;

		PurchaseCheckManager.Instance.CheckTransacation(() => finished = true, () => updated = true);

		Assert.True(Host.RunUntil(() => finished), Host.Log());
		Assert.True(updated);
		Assert.Equal(100, Jobs.Player.UserStatus.coin);
		Assert.False(PurchaseCheckManager.Instance.HasReceipt());

		finished = updated = false;
		// With no receipt left, the check calls finished without running any frames and never
		// calls updated.
		PurchaseCheckManager.Instance.CheckTransacation(() => finished = true, () => updated = true);
		Assert.True(finished);
		Assert.False(updated);
	}
}

public class J48_GachaTest
{
	[Fact]
	public void RefusedDrawThenDrawFromSecondBannerShowsTheCardAndBackReturnsThere()
	{
		Host.Login();
		Taps.Tap("gacha", () => Taps.Shows("Idol draw: one card for 50 coins."));
		Taps.Tap("buttonBase(Clone) 2", () => Taps.Shows("GachaErrorCoinShortage"));
		// Closes the coin-shortage error before switching banners.
		Taps.Tap("button2");
		Taps.Tap("menuButton", () => Taps.Shows("Friend point draw."));
		Taps.Tap("buttonBase(Clone) 1", () => Taps.Shows("GachaConfirm Gacha 2\nGachaCostFriendPoint 10 Drawn cards go to your roster."));

		Taps.Tap("button1", () => Taps.Shows("Card 2") && Taps.Shows("Card 2 joined your roster."));
		Assert.NotNull(Jobs.Card(101));
		Assert.NotNull(GameObject.Find("newMark"));
		Assert.Equal(50, Jobs.Player.UserStatus.coin);

		Taps.Tap("backButton", () => Taps.Shows("Friend point draw."));
	}

	// A gacha list in which no banner takes tickets opens on a banner paid only in coins, with the coins held.
	[Fact]
	public void BannerPaidOnlyInCoinsShowsTheCoinsHeld()
	{
		var file = Path.Combine(AppContext.BaseDirectory, "responses", "gacha", "main.json");
		var given = File.ReadAllText(file);
		var answer = JsonNode.Parse(given);
		// Removes the third entry of the first gacha's details from the shared response file.
		answer["gachaMain"]["gachaList"][0]["gachaDetails"].AsArray().RemoveAt(2);
		File.WriteAllText(file, answer.ToJsonString());
		try
		{
			Host.Login();
			Taps.Tap("gacha", () => Taps.Shows("Idol draw: one card for 50 coins."));
			Assert.Equal("100", GameObject.Find("statusNumber").GetComponent<Text>().text);
		}
		finally
		{
			// The file is restored even when the test fails, because other tests read the same
			// response.
			File.WriteAllText(file, given);
		}
	}
}

public class J49_PresentTest
{
	[Fact]
	public void OneClaimedThenAllAppliesStatusCardsAndItems()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons2", () => Taps.Shows("x5000"));
		// Clearing the log lets the check below see only this claim's request.
		Host.ClearLog();
		Taps.Tap("Content/0");
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("Presents received."));
		// "%5b1%5d" is the URL-encoded "[1]", so only present 1 was claimed.
		Assert.Contains("userPresentId=%5b1%5d", Host.Log());
		Assert.NotNull(Jobs.Card(102));
		Assert.Equal(15000, Jobs.Player.UserStatus.money);
		Assert.Equal(5, Jobs.Player.UserItemList.First(i => i.itemId == 1).itemNum);

		Taps.Tap("button1");
		// Gives the dialog closed by button1 time to go before the next taps.
		Host.RunFrames(60);
		Taps.Tap("CommandButton(Clone) 1");
		// "%5b1%2c2%2c3%5d" decodes to "[1,2,3]", so the claim-all request lists presents 1, 2 and
		// 3.
		Taps.Tap("CommandButton(Clone) 2", () => Host.Log().Contains("userPresentId=%5b1%2c2%2c3%5d"));
	}
}
