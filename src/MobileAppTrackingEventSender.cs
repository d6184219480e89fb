/*
 * Wraps the MAT binding: launch initializes it with the fixed credentials and measures a session,
 * and a purchase becomes one "purchase" event carrying revenue and currency.
 */
using UnityEngine;
using MATSDK;

public static class MobileAppTrackingEventSender
{
    const string AdvertiserId = "YOUR_MAT_ADVERTISER_ID";
    const string AppKey = "YOUR_MAT_APP_KEY";

    public static void Launch()
    {
        MATBinding.Init(AdvertiserId, AppKey);
        MATBinding.MeasureSession();
    }

    public static void Purchase(string itemPriceCurrency, double itemPrice)
    {
        MATBinding.MeasureEvent(new MATEvent("purchase") { revenue = itemPrice, currencyCode = itemPriceCurrency });
    }
}
