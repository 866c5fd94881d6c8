/// <summary>
/// Rewarded ad placements: shop, relive, sign-in and gift.
/// </summary>
public enum AwardAdType
{
    shop,
    relive,
    signin,
    gift
}
