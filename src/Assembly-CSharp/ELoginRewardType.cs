/// <summary>
/// Login reward kinds numbered from 1: gold, table skin, ball skin.
/// </summary>
public enum ELoginRewardType
{
    Gold = 1,
    TableSkin,
    BallSkin
}
