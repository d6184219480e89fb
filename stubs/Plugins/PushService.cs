// Stand-in for the platform push service (device token registration): issues a random device token; no notification ever arrives.
using System;

public static class PushService
{
	static readonly object gate = new object();
	static string token;

	// The token issued by Register, or null before it.
	public static string Token
	{
		get { lock (gate) return token; }
	}

	// Issues the device token on first call (the same one after) and hands it to onRegistered.
	public static void Register(Action<string> onRegistered)
	{
		string t;
		lock (gate) {
			if (token == null) token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
			t = token;
		}
		if (onRegistered != null) onRegistered(t);
	}
}
