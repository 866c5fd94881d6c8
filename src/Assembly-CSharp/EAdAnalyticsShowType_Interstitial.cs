/// <summary>
/// Interstitial analytics causes; None is 0 and the rest count upward from 1.
/// </summary>
public enum EAdAnalyticsShowType_Interstitial
{
    None = 0,
    PauseUIOpen = 1,
    PlayTimes,//累计局数
    MultiPlayerMode,
    SinglePlayerModeFail,
    StageModeFail,
    StageModeSucceed,
    SinglePlayerModeSucceed,
    GetAchievementAward,
}
