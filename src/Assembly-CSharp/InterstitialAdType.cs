/// <summary>
/// Interstitial ad placements: pause and noaction.
/// </summary>
public enum InterstitialAdType
{
    pause,
    noaction
}
