using Donuts.Datas;

namespace Donuts.Network
{
	public class Error
	{
		[JsonField]
		public long errorCode
		{
			get;
			private set;
		}

		[JsonField]
		public string errorMessage
		{
			get;
			private set;
		}

		public Error()
		{
		}

		// For the errors the client makes itself (no connection, bad signature).
		public Error(long code, string message)
		{
			errorCode = code;
			errorMessage = message;
		}
	}
}
