/*
 * Match modes: single player (0), multiplayer (1) and stage mode (2).
 */
namespace Fight
{
    public enum EGameType
    {
        Single = 0,
        Multi,
        Stage
    }
}
