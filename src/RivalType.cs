/// <summary>
/// User is zero, Cpu is one and RareBoss is two, by declaration order.
/// </summary>
public enum RivalType
{
    User,
    Cpu,
    RareBoss,
}
