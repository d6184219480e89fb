// Job J13: the message table loaded at boot, looked up by MessageID, printf markers turned into .NET format items.
using Xunit;

public class J13_MessageTest
{
	[Fact]
	public void TableLoadsAtBootAndIdsIndexIt()
	{
		Host.Boot();
		Assert.True(MessageManager.IsReady);
		Assert.Equal("LoginBonusGold 1000", MessageManager.GetMessage(MessageID.LoginBonusGold, 1000));
		Assert.Equal("JsonSignatureError", MessageManager.GetMessage(MessageID.JsonSignatureError));
		Assert.StartsWith("ConnectionFailed", MessageManager.GetMessage(MessageID.ConnectionFailed));
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void PrintfMarkersBecomeFormatItemsInOrder()
	{
		Assert.Equal("12 pts,    ab", MessageManager.ConvertFormat("%d pts, %5s", 12, "ab"));
		Assert.Equal("no. 07 of x", MessageManager.ConvertFormat("no. %02d of %s", 7, "x"));
	}
}
