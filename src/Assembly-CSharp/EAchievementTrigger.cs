/// <summary>
/// Fight events usable as achievement triggers: fight, round, hit and goal.
/// </summary>
public enum EAchievementTrigger
{
    FightStart,
    FightOver,

    RoundBegin,
    RoundEnd,

    HitBall,
    Goal
}
