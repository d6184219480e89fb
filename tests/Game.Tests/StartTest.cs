using UnityEngine;
using Xunit;

public class StartTest
{
	[Fact]
	public void BootReachesTitleAndStartOpensMyPage()
	{
		var myPage = Host.Login();
		Assert.NotNull(myPage);
		// The API client takes user 1001 from the login reply.
		Assert.Equal(1001, Donuts.Network.ApiClient.Instance.UserId);
		Assert.True(Donuts.Common.SingletonBase<Player>.Instance.IsLoggedIn);
		Assert.Empty(Host.Exceptions());
	}
}
