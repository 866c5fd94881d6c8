/*
 * Player blocking status: None (0), or Freezing while frozen.
 */
namespace Fight
{
    public enum EPlayerBlockState
    {
        None = 0,
        Freezing
    }
}
