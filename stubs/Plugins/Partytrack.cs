// Stand-in for the Partytrack SDK: nothing is sent; each call is recorded in Partytrack.Calls.
using System.Collections.Generic;
using System.Globalization;

public static class Partytrack
{
	// One entry per call: the method name, then its arguments as text.
	public static readonly List<string[]> Calls = new List<string[]>();

	public static void start(int app_id, string app_key)
	{
		Calls.Add(new[] { "start", app_id.ToString(CultureInfo.InvariantCulture), app_key });
	}

	public static void sendPayment(string item_name, int item_num, string item_price_currency, double item_price)
	{
		Calls.Add(new[] { "sendPayment", item_name, item_num.ToString(CultureInfo.InvariantCulture), item_price_currency, item_price.ToString("R", CultureInfo.InvariantCulture) });
	}

	public static void sendEvent(int event_id)
	{
		Calls.Add(new[] { "sendEvent", event_id.ToString(CultureInfo.InvariantCulture) });
	}
}
