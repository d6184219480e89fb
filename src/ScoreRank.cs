/// <summary>
/// D is zero and S is four, so a higher rank compares greater.
/// </summary>
public enum ScoreRank
{
    D,
    C,
    B,
    A,
    S,
}
