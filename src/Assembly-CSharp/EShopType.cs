/// <summary>
/// Shop categories gold, ball and field, numbered from 0 upward.
/// </summary>
public enum EShopType
{
    Gold,
    Ball,
    Field
}
