/// <summary>
/// NoRelation is zero, so it is the value of an unset field.
/// </summary>
public enum RelationType
{
    NoRelation,
    Friend,
    Requesting,
    Receiving,
}
