/// <summary>
/// Ad formats, with NONE as value 0 meaning no ad.
/// </summary>
public enum AdType
{
    NONE,
    SPLASH,
    BANNER,
    INTERSTITIAL,
    NATIVE,
    VIDEO
}
