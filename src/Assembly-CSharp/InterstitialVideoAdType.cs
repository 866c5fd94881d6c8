/// <summary>
/// Interstitial video ad placements: success, failed, home and end.
/// </summary>
public enum InterstitialVideoAdType
{
    success,
    failed,
    home,
    end
}
