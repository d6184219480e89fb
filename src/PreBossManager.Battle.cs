using Donuts.Network;

public partial class PreBossManager
{
	public void OnTapBattle<T>() where T : BaseResponse, IResBattleResult
	{
		var request = Param.MakeRequest<T>();
		// The default handler is removed, so only OnLoadError handles a failure.
		request.OnError -= request.DefaultError;
		request.OnError += OnLoadError<T>;
		request.OnSuccess += OnStartBattle<T>;
		StartCoroutine(request.Connect());
	}
}
