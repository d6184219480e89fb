/// <summary>
/// Carries the user id of the player whose info or comment log is opened.
/// </summary>
public class OtherPlayersInfoLoadParameter : ISceneLoadParameter {
	public OtherPlayersInfoLoadParameter(long userId) {
		UserId = userId;
	}

	public long UserId { get; private set; }
}
