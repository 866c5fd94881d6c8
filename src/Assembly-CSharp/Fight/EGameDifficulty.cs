/*
 * Difficulty levels ascending from Easy (0) up to Crazy (3).
 */
namespace Fight
{
    public enum EGameDifficulty
    {
        Easy = 0,
        Normal,
        Difficult,
        Crazy
    }
}
