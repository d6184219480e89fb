// Stand-in for CRI ADX2's output latency estimator: reports Done at once with a settable latency.
public static class CriAtomExLatencyEstimator
{
	public enum Status { Stop, Processing, Done, Error }

	public struct EstimatorInfo
	{
		public Status status;
		public uint estimated_latency;
	}

	/// <summary>The latency in ms the estimate reports.</summary>
	public static uint EstimatedLatency = 16;

	static Status status = Status.Stop;

	public static void InitializeModule()
	{
		status = Status.Done;
	}

	public static EstimatorInfo GetCurrentInfo()
	{
		return new EstimatorInfo { status = status, estimated_latency = status == Status.Done ? EstimatedLatency : 0 };
	}

	public static void FinalizeModule()
	{
		status = Status.Stop;
	}
}
