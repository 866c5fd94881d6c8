using UnityEngine;
using Fight;

// Fingers (or the mouse) to paddle targets: the bottom half of the screen moves player 1, in a two-player match the top half player 2.
public class FightInput : MonoBehaviour
{
    // PlayerControl ignores a target with x > 900
    private static readonly Vector2 NoTarget = new Vector2(1000f, 0f);

    private Camera _fightCam;
    private PlayerControl _player1;
    private PlayerControl _player2;
    private EGameType _gameType;
    private bool _working;

    public void Init(EGameType gameType)
    {
        _gameType = gameType;
        _fightCam = transform.Find("FightCamera").GetComponent<Camera>();
        _player1 = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).pControl;
        _player2 = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).pControl;
        // The scene's ball carries BallControl; a ball without it gets it here.
        GameObject ball = transform.Find("ball").gameObject;
        if (ball.GetComponent<BallControl>() == null)
        {
            ball.AddComponent<BallControl>();
        }
        // Input stays off until StartWork(true) is called.
        _working = false;
    }

    public void StartWork(bool work)
    {
        _working = work;
    }

    void Update()
    {
        if (!_working)
        {
            return;
        }

        // Both start each frame as NoTarget, so a half with no finger on it this frame gives its
        // player NoTarget.
        Vector2 target1 = NoTarget;
        Vector2 target2 = NoTarget;
        if (Input.touchCount > 0)
        {
            // With several fingers in one half, the last one in touch order sets that half's
            // target.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Place(Input.GetTouch(i).position, ref target1, ref target2);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // The mouse counts only when no finger is on the screen.
            Place(Input.mousePosition, ref target1, ref target2);
        }

        _player1.SetTargetPos(target1);
        // In a single-player match, player 2 gets no target from here.
        if (_gameType == EGameType.Multi)
        {
            _player2.SetTargetPos(target2);
        }
    }

    private void Place(Vector2 screenPos, ref Vector2 target1, ref Vector2 target2)
    {
        Vector3 world = _fightCam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0));
        // Screen y grows upwards from the bottom edge, so a y below half the height is in the
        // bottom half.
        if (screenPos.y < Screen.height / 2f)
        {
            target1 = world;
        }
        else if (_gameType == EGameType.Multi)
        {
            target2 = world;
        }
    }
}
