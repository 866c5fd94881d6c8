/*
 * Effect played on a goal for the given player.
 */
namespace Fight
{
    public interface IGoalEffect
    {
        void PlayEffect(EPlayerIndex index);
    }
}
