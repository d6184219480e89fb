/// <summary>
/// Values start at one, so a default zero matches no member.
/// </summary>
public enum PaymentType
{
    Coin = 1,
    FriendPoint = 2,
    Ticket = 3,
    EventTicket = 4,
}
