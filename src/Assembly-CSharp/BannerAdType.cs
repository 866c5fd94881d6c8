/// <summary>
/// Banner ad placements; main is the single value defined here.
/// </summary>
public enum BannerAdType
{
    main 
}
