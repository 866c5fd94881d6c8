/*
 * Fight phases, listed from FightStart through GameOver to FightExit.
 */
namespace Fight
{
    public enum EGameState
    {
        FightStart,
        Prepare,
        Begin,
        Pause,
        End,
        GameOver,
        FightExit
    }
}
