// Stand-in for the MobileAppTracking SDK (MATSDK): nothing is sent; each call is recorded in MATBinding.Calls and logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace MATSDK
{
	public class MATEvent
	{
		public string name;
		public double? revenue;
		public string currencyCode;

		public MATEvent(string name)
		{
			this.name = name;
		}
	}

	public static class MATBinding
	{
		// One entry per call: the method name, then its arguments as text.
		public static readonly List<string[]> Calls = new List<string[]>();

		static void Record(string[] call)
		{
			Calls.Add(call);
			Debug.Log("[MAT] " + string.Join(" ", call));
		}

		public static void Init(string advertiserId, string conversionKey)
		{
			Record(new[] { "Init", advertiserId, conversionKey });
		}

		public static void MeasureSession()
		{
			Record(new[] { "MeasureSession" });
		}

		public static void MeasureEvent(MATEvent tuneEvent)
		{
			var revenue = tuneEvent.revenue.HasValue ? tuneEvent.revenue.Value.ToString("R", CultureInfo.InvariantCulture) : null;
			Record(new[] { "MeasureEvent", tuneEvent.name, revenue, tuneEvent.currencyCode });
		}
	}
}
