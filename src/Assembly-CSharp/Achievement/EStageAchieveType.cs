/*
 * Stage achievement kinds, numbered upward from 1 (LuckeyBall) through HitMaster.
 */
namespace Achievement
{
    public enum EStageAchieveType
    {
        LuckeyBall = 1,
        TragicBall,
        GoalMaster,
        HitMaster
    }
}
