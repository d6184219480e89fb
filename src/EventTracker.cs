/*
 * Fans launch and purchase events out to both tracking senders, and skips both while the static
 * flag is true.
 */
using UnityEngine;
using Donuts;
using Donuts.Common;
using MATSDK;

/// <summary>
/// 各トラッキングイベントを送出する
/// </summary>
public static class EventTracker
{
    public static bool InReview;

    public static void Launch()
    {
        if (InReview) return;
        PartyTrackEventSender.Launch();
        MobileAppTrackingEventSender.Launch();
    }

    /// <summary>
    /// 購入したデータを送出する
    /// </summary>
    public static void Purchase(string itemName, int itemNum, string itemPriceCurrenty, long itemPrice)
    {
        if (InReview) return;
        PartyTrackEventSender.Purchase(itemName, itemNum, itemPriceCurrenty, itemPrice);
        // The second sender gets only the currency and price; the item name and count reach the
        // first sender alone.
        MobileAppTrackingEventSender.Purchase(itemPriceCurrenty, itemPrice);
    }
}
