/*
 * Impact effect kinds: the ball hitting a wall or a player.
 */
namespace Fight
{
    public enum EPunchEffectType
    {
        Ball_Wall,
        Ball_Player
    }
}
