/// <summary>
/// Achievement progress: not completed, completed, then reward already claimed.
/// </summary>
public enum EAchievementCompletedState
{
    Uncompleted,
    Completed,
    GotReward
}
