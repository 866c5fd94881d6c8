using UnityEngine;

// Makes room for the banner ad at the bottom of the fight: a tall screen only shifts the table up, a shorter one shrinks it.
public class FightCamerScale : MonoSingleton<FightCamerScale>
{
    private const float TALL_SCREEN = 2f;          // height / width from which the banner fits under the table

    public float oriBannerH = 150f;               // banner height in UI pixels (1080 x 1920 canvas)
    public bool DontNeedBannerScale;

    private Camera _fightCam;
    private float _oriSize;
    private Vector3 _oriPos;

    public void SetScale(bool needBannerSpace)
    {
        if (_fightCam == null)
        {
            _fightCam = GameObject.Find("/FightRoot").transform.Find("FightCamera").GetComponent<Camera>();
            _oriSize = _fightCam.orthographicSize;
            _oriPos = _fightCam.transform.localPosition;
        }

        DontNeedBannerScale = (float)Screen.height / Screen.width >= TALL_SCREEN;
        _fightCam.orthographicSize = _oriSize;
        _fightCam.transform.localPosition = _oriPos;
        if (!needBannerSpace)
        {
            return;
        }

        if (DontNeedBannerScale)
        {
            _fightCam.transform.localPosition = _oriPos + new Vector3(0, GetPosDelta(), 0);
        }
        else
        {
            _fightCam.orthographicSize = _oriSize / GetScaleFactor();
        }
    }

    // The camera's shift, down by half the banner's height in world units: the table moves up by it.
    public float GetPosDelta()
    {
        return -oriBannerH / Screen.height * _oriSize;
    }

    public float GetScaleFactor()
    {
        return (Screen.height - oriBannerH) / Screen.height;
    }
}
