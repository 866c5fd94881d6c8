/*
 * Drives a countdown bar. ShowAnim sets the duration, and Update drains the fill amount from 1 to
 * 0 each frame. Once less than a third of the time is left, the light image starts blinking with a
 * triangle-wave alpha that speeds up. The animation hides itself when time runs out or when
 * CloseAnim is called.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FightUI_TimerAnim : MonoBehaviour {
    public GameObject animRoot;
    public Image animLight;
    public Image animImg;

    private float _cdFactor;                            //cd计时器的进度值
    private float _cdTimer;                             //cd计时器
    private bool _startAnim;                            //是否开始Cd计时
    private bool _startTwinkle;                         //开始计时器尾部闪烁效果

    private float _twinkleFactor;                        //计时器尾部闪烁的进度值
    private float _twinkleTimer = 0.2f;                  //计时器尾部闪烁计时器
    private float _twinkleIncrease;                      //尾部闪烁进度控制(因为计时器是刷新时间差值_twinkleFactor会增大，增大闪烁速度)

    void Update()
    {
        if(!_startAnim)
        {
            return;
        }
        // _cdFactor holds the seconds remaining and _cdTimer the full duration.
        _cdFactor -= Time.deltaTime;
        if(_cdFactor<=0)
        {
            _cdFactor=0;
        }
        // SetFillAmount may call FinishAnim. That clears _startTwinkle, so the blink step below is
        // skipped on the final frame.
        SetFillAmount();
        //开启尾部闪烁
        if(!_startTwinkle)
        {
            return;
        }
        _twinkleFactor += Time.deltaTime+_twinkleIncrease;
        // The increment grows every frame and is added on top of deltaTime. This makes the blink
        // speed up, and it speeds up faster for shorter timers.
        _twinkleIncrease += Time.deltaTime/_cdTimer/50;
        SetAlpha();
    }

    /// <summary>
    /// 设置计时器的计时条
    /// </summary>
    void SetFillAmount()
    {
        animImg.fillAmount = _cdFactor/_cdTimer;
        // For example, with a 9-second timer the blinking starts once less than 3 seconds remain.
        if(!_startTwinkle&&_cdFactor<_cdTimer/3.0f)
        {
            StartTwinkle();
        }
        if(_cdFactor<=0)
        {
            FinishAnim();
        }
    }

    #region 计时器动画控制
    public void ShowAnim(float timer)
    {
        _cdTimer = timer;
        // Both fields start equal, so the fill begins at 1.
        _cdFactor = timer;
        SetFillAmount();
        StopTwinkle();
        ShowObj(true);
        _startAnim = true;
    }

    public void CloseAnim()
    {
        FinishAnim();
    }

    void FinishAnim()
    {
        _startAnim = false;
        StopTwinkle();
        ShowObj(false);
    }
    #endregion

    #region 控制尾部闪烁显示
    //控制尾部闪烁显示
    void StartTwinkle()
    {
        _startTwinkle = true;
        // The blink starts at its peak, where SetAlpha gives full opacity.
        _twinkleFactor = _twinkleTimer;
        _twinkleIncrease = 0;
    }

    void StopTwinkle()
    {
        _startTwinkle = false;
        SetImgAlpha(1);
    }
    #endregion

    /// <summary>
    /// 显示尾部发光部分
    /// </summary>
    /// <param name="show"></param>
    void ShowObj(bool show)
    {
        animRoot.SetActive(show);
    }

    /// <summary>
    /// 设置尾部冒光部分Alpha值
    /// </summary>
    void SetAlpha()
    {
        //控制闪烁两次
        if(_twinkleFactor>=_twinkleTimer*2.0f)
        {
            // The phase wraps every 2 × _twinkleTimer, which is 0.4 seconds by default.
            _twinkleFactor = 0;
        }
        float temp = _twinkleFactor;
        if(_twinkleFactor>_twinkleTimer)
        {
            // This gives a triangle wave: temp rises to _twinkleTimer, then falls back to 0.
            temp = _twinkleTimer*2 - _twinkleFactor;
        }
        // Alpha falls in [0, 0.5], so the image ranges from 0.5 to 1. For example, a factor of 0.3
        // gives temp 0.1, alpha 0.25 and a final alpha of 0.75.
        float alpha = temp/_twinkleTimer/2f;
        SetImgAlpha(0.5f+alpha);
    }

    /// <summary>
    /// 设置当前Img的Alpha值
    /// </summary>
    /// <param name="a"></param>
    void SetImgAlpha(float a)
    {
        Color color = animLight.color;
        color.a = a;
        animLight.color = color;
    }
}
