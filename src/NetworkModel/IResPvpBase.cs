namespace NetworkModel
{
    /// <summary>
    /// The PvP responses that say when to connect next and what the player must do.
    /// </summary>
    public interface IResPvpBase
    {
        long timeLimit { get; }

        long nextConnectionFrame { get; }

        long userNextAction { get; }
    }
}
