/*
 * Effect played for a match's winner and hidden again.
 */
namespace Fight
{
    public interface IWinEffect
    {
        void PlayEffect(EPlayerIndex index);

        void HideEffect();
    }
}
