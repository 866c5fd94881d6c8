/*
 * What a prop affects: player one, player two, or the ball.
 */
namespace Fight.Props
{
    public enum EPropEffectTarget
    {
        Player1,
        Player2,
        Ball
    }
}
