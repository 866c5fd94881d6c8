using UnityEngine;

// Where the ball is served (local to FightRoot): in the half of the player who conceded the last goal.
public static class BallPos
{
    public static Vector3 posUp = new Vector3(0, 1.5f, 0);
    public static Vector3 posDown = new Vector3(0, -1.5f, 0);
}
