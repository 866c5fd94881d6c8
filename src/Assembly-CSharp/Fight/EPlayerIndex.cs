/*
 * Player slot, with None as 0 and players One and Two as 1 and 2.
 */
namespace Fight
{
    public enum EPlayerIndex
    {
        None = 0,
        One = 1,
        Two = 2
    }
}
