/// <summary>
/// Native ad placements; achievement is the only value defined.
/// </summary>
public enum NativeAdType
{
    achievement
}
