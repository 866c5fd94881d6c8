/*
 * Fight prop kinds, each with an explicit value from 1 (Accelerator) to 9 (Obstacle2).
 */
namespace Fight.Props
{
    public enum EPropType
    {
        Accelerator = 1,
        PlayerFreezing = 2,
        ScaleChanger = 3,
        Obstacle = 4,
        TransGate = 5,
        PlayerHitBallSpeed = 6,
        PlayerScaleChanger = 7,
        Obstacle1=8,
        Obstacle2=9
    }
}
