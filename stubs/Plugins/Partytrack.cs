// Stand-in for the Partytrack SDK: nothing is sent; each call is recorded in Partytrack.Calls and logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Partytrack
{
	// One entry per call: the method name, then its arguments as text.
	public static readonly List<string[]> Calls = new List<string[]>();

	static void Record(string[] call)
	{
		Calls.Add(call);
		Debug.Log("[Partytrack] " + string.Join(" ", call));
	}

	public static void start(int app_id, string app_key)
	{
		Record(new[] { "start", app_id.ToString(CultureInfo.InvariantCulture), app_key });
	}

	public static void sendPayment(string item_name, int item_num, string item_price_currency, double item_price)
	{
		Record(new[] { "sendPayment", item_name, item_num.ToString(CultureInfo.InvariantCulture), item_price_currency, item_price.ToString("R", CultureInfo.InvariantCulture) });
	}

	public static void sendEvent(int event_id)
	{
		Record(new[] { "sendEvent", event_id.ToString(CultureInfo.InvariantCulture) });
	}
}
