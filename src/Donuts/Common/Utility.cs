using System;

namespace Donuts.Common
{
	public static class Utility
	{
		// The app version is kept here, in one place; the engine offers no bundle version at run time.
		const string Version = "1.0.0";

		static readonly DateTime Epoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		static long offset;

		static long localUnixTime() {
			return (long)( DateTime.UtcNow - Epoch ).TotalSeconds;
		}

		// Seconds since 1970 on the server's clock: the local clock corrected by the last response's ts.
		public static long GetUnixTime() {
			return localUnixTime() + offset;
		}

		public static void SetUnixTime( long serverUnixTime ) {
			offset = serverUnixTime - localUnixTime();
		}

		public static string GetVersionString() {
			return Version;
		}

		// Parses a member name; numbers and unknown names give false and default(T).
		public static bool TryParseEnum<T>( this string s, out T result ) where T : struct {
			result = default(T);
			if( string.IsNullOrEmpty( s ) || !Enum.IsDefined( typeof(T), s ) )
				return false;
			result = (T)Enum.Parse( typeof(T), s );
			return true;
		}
	}
}
