/*
 * Starts Partytrack and forwards payments and numbered events to it; an event can be given either
 * as an enum value or by its name string.
 */
using UnityEngine;
using Donuts;
using Donuts.Common;

public static class PartyTrackEventSender
{
    public enum TrackingEvent: int
    {
        None,
        TutorialLiveStageClear = 44912,
        TutorialClear = 44913,
        DownloadCompleted = 44914,
        UserLevel5 = 44937,
        UserLevel10 = 44938,
        UserLevel15 = 44939,
        Episode1Clear = 44940,
        Episode2Clear = 44941,
        Episode3Clear = 44942,
        Episode4Clear = 44943,
    }

    const int AppId = 0; // YOUR_PARTYTRACK_APP_ID
    const string AppKey = "YOUR_PARTYTRACK_APP_KEY";

    public static void Launch()
    {
        Partytrack.start(AppId, AppKey);
    }

    public static void Purchase(string itemName, int itemNum, string itemPriceCurrency, double itemPrice)
    {
        Partytrack.sendPayment(itemName, itemNum, itemPriceCurrency, itemPrice);
    }

    public static void SendEvent(TrackingEvent ev)
    {
        // Both None and the static flag in EventTracker stop the send, while Launch and Purchase
        // here carry no such check.
        if (ev == TrackingEvent.None) return;
        if (EventTracker.InReview) return;
        Partytrack.sendEvent((int)ev);
    }

    public static void SendEvent(string eventName)
    {
        // The result of TryParseEnum is not checked; whatever value t ends up holding is passed
        // on, and None is dropped by the other overload.
        TrackingEvent t = TrackingEvent.None;
        Utility.TryParseEnum(eventName, out t);
        SendEvent(t);
    }
}
