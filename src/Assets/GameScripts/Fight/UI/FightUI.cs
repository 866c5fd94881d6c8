/*
 * Drives the in-match overlay: it shows both players' scores, the goal popup, per-player prop
 * timers and overlay images, and the table skin sprites. Work arrives as notifications that
 * NotificationRegister subscribes to and NotificationHandle sends on to private helpers.
 * OnInitialize looks up the timer and overlay components once, so it must run before any handler
 * that uses them. OnShow fits the root to the banner layout and applies the skin, and OnClose
 * clears the overlays and stops the timers. Player One's widgets are the lower ("Down") set and
 * Player Two's are the upper ("Up") set throughout.
 */
using DG.Tweening;
using System.Collections.Generic;
using Fight;

public class FightUI : FightUIBase
{
    public const string NAME = "FightUI";

    /// <summary>
    /// RectTransform of Tran_UIRoot, cached in OnInitialize so OnShow can move the whole overlay
    /// through anchoredPosition.
    /// </summary>
    UnityEngine.RectTransform rootRect;

    SkinManager _skinMgr;
    /// <summary>
    /// Sprite names last applied by SetSkin, kept so a sprite is only reloaded when the skin data
    /// names a different one.
    /// </summary>
    string _pauseSptName;
    string _scoreBgSptName;

    UnityEngine.UI.Image bingdongtexiao1;
    UnityEngine.UI.Image bingdongtexiao2;
    /// <summary>
    /// Running fade tweens for the two overlay images, kept so a new fade or OnClose can stop the
    /// previous one.
    /// </summary>
    Tweener bingdongTweener1;
    Tweener bingdongTweener2;

    FightUI_TimerAnim animUp;
    FightUI_TimerAnim animDown;

    /// <summary>
    /// Public timer positions; nothing in this class reads them.
    /// </summary>
    public UnityEngine.Vector3 TimerPosUp = new UnityEngine.Vector3(226, 42, 0);
    public UnityEngine.Vector3 TimerPosDown = new UnityEngine.Vector3(226, -42, 0);

    void BindingBtnEvent()
    {
        Btn_Pause.onClick.AddListener(BtnEvnt_Pause);
    }

    // 暂停按钮
    void BtnEvnt_Pause()
    {
        Singleton<UIManager>.Instance.ShowGameUI("PauseUI");

        Singleton<FightManager>.Instance.PauseGame(true, false);

        MonoSingleton<SoundManager>.Instance.PlayerSound("pause", 0.8f, SoundManager.ESourcePointType.None);
    }

    void BtnEvnt_Continue()
    {
    }

    public override List<uint> NotificationRegister()
    {
        List<uint> notifys = new List<uint>();
        notifys.Add((uint)ENotifyDefine.FightOver);
        notifys.Add((uint)ENotifyDefine.RefreshScore);
        notifys.Add((uint)ENotifyDefine.ShowPropTimer);
        notifys.Add((uint)ENotifyDefine.ShowFreezingImg);
        notifys.Add((uint)ENotifyDefine.FightInitFinish);
        notifys.Add((uint)ENotifyDefine.ChangeTableSkin);
        return notifys;
    }

    /// <summary>
    /// content is cast by position without checks, so each sender must pass the expected types:
    /// FightOver takes a player index; ShowPropTimer takes an index and a float duration;
    /// ShowFreezingImg takes an index and a bool.
    /// </summary>
    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch (msgID)
        {
            case (uint)ENotifyDefine.FightOver:
                {
                    ShowGoal((EPlayerIndex)content[0]);
                    ClosePropTimer();
                    break;
                }
            case (uint)ENotifyDefine.RefreshScore:
                {
                    // Scores are read from FightManager again rather than taken from the message,
                    // so RefreshScore needs no payload.
                    Txt_ScoreDown.text = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).Score.ToString();
                    Txt_ScoreUp.text = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).Score.ToString();

                    break;
                }
            case (uint)ENotifyDefine.ShowPropTimer:
                {
                    ShowPropTimer((EPlayerIndex)content[0], (float)content[1]);
                    break;
                }

            case (uint)ENotifyDefine.ShowFreezingImg:
                {
                    ShowFreezingImg((EPlayerIndex)content[0], (bool)content[1]);
                    break;
                }

            case (uint)ENotifyDefine.FightInitFinish:
                {
                    // String 10 is used as a format string, and the win score from FightManager
                    // fills its placeholder.
                    Txt_ScoreToWin.text = string.Format(CommonString.GetStringByID(10), Singleton<FightManager>.Instance.WinScore);
                    break;
                }

            case (uint)ENotifyDefine.ChangeTableSkin:
                {
                    SetSkin();
                    break;
                }
        }
    }

    /// <summary>
    /// Base initialisation runs first because Tran_UIRoot, used by every lookup below, comes from
    /// the base class.
    /// </summary>
    protected override void OnInitialize(UnityEngine.Transform uiRoot)
    {
        base.OnInitialize(uiRoot);


        rootRect = Tran_UIRoot.GetComponent<UnityEngine.RectTransform>();

        GetAnimComp();

        BindingBtnEvent();
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);

        bool bannerRemoved = Singleton<PlayerData>.Instance.isRemoveBanner;
        // The camera is scaled only while the banner is shown, and the UI root is then fitted in
        // one of two ways.
        MonoSingleton<FightCamerScale>.Instance.SetScale(!bannerRemoved);

        if (!bannerRemoved)
        {
            if (MonoSingleton<FightCamerScale>.Instance.DontNeedBannerScale)
            {
                Tran_UIRoot.localScale = UnityEngine.Vector3.one;
                // In this case the root keeps scale 1 and is moved down by the camera's position
                // delta multiplied by 100.
                rootRect.anchoredPosition = UnityEngine.Vector2.up * -MonoSingleton<FightCamerScale>.Instance.GetPosDelta() * 100;
            }
            else
            {
                // Otherwise the root is scaled by the camera factor and lifted by half of the
                // original banner height.
                float scale = MonoSingleton<FightCamerScale>.Instance.GetScaleFactor();
                Tran_UIRoot.localScale = UnityEngine.Vector3.one * scale;
                rootRect.anchoredPosition = UnityEngine.Vector2.up * MonoSingleton<FightCamerScale>.Instance.oriBannerH / 2;
            }
        }
        else
        {
            // With the banner removed, both the scale and the offset are reset, undoing any
            // earlier banner layout.
            Tran_UIRoot.localScale = UnityEngine.Vector3.one;
            rootRect.anchoredPosition = UnityEngine.Vector2.zero;
        }

        SetSkin();
    }

    // 显示进球
    void ShowGoal(EPlayerIndex index)
    {
        if (index == EPlayerIndex.One)
        {
            GoalAnimation(Img_GoalDown, null);
        }
        else
        {
            GoalAnimation(Img_GoalUp, null);
        }
    }

    /// <summary>
    /// The skin manager is fetched on first use. Both sprite names start null, so the first call
    /// loads any non-null sprite name.
    /// </summary>
    void SetSkin()
    {
        if (_skinMgr == null)
        {
            _skinMgr = Singleton<SkinManager>.Instance;
        }

        TableSkin tableData = _skinMgr.TableSkinData;
        if (tableData.PauseBtn != _pauseSptName)
        {
            _pauseSptName = tableData.PauseBtn;
            Img_Pause.sprite = Singleton<SkinManager>.Instance.LoadSkinSpt(_pauseSptName);
        }

        if (tableData.ScoreBg != _scoreBgSptName)
        {
            _scoreBgSptName = tableData.ScoreBg;
            var sp = Singleton<SkinManager>.Instance.LoadSkinSpt(_scoreBgSptName);
            // One loaded sprite is shared by both score background images.
            Img_scorelight1.sprite = sp;
            Img_scorelight.sprite = sp;
        }
    }

    /// <summary>
    /// The popup shrinks to its resting scale while spinning and fading in. After a 0.3 s pause it
    /// grows fourfold, spins, fades out and is hidden. Its scale is left enlarged, and the next
    /// call detects this through the 1.5 threshold.
    /// </summary>
    void GoalAnimation(UnityEngine.UI.Image img, System.Action callback)
    {
        var rect = img.rectTransform;
        var oltScale = rect.localScale;
        // Example: a resting scale of 1 is enlarged to 4 and tweened back to 1. If a previous run
        // left it at 4, it is kept there and the target becomes 4 / 4 = 1.
        if (UnityEngine.Mathf.Abs(rect.localScale.x) < 1.5f)
        {
            rect.localScale *= 4;
        }
        else
        {
            oltScale /= 4;
        }

        img.color = new UnityEngine.Color32(255, 255, 255, 0);
        rect.gameObject.SetActive(true);

        rect.DOScale(oltScale, 0.3f).OnComplete(delegate {           
            Scheduler.Instance.AddTimer(0.3f, false, delegate
            {
                oltScale = rect.localScale * 4;
                rect.DOScale(oltScale, 0.4f).OnComplete(delegate {
                    rect.gameObject.SetActive(false);
                });

                // Two incremental 180° loops make one full 360° turn in 0.4 s.
                rect.DOLocalRotate(new UnityEngine.Vector3(0, 0, 180), 0.2f).SetLoops(2, LoopType.Incremental).SetEase(Ease.Linear);

                img.DOFade(0, 0.4f);
            });
        });

        // The entry spin is also a full turn, done in 0.3 s so it ends with the shrink and the
        // fade-in.
        rect.DOLocalRotate(new UnityEngine.Vector3(0, 0, 180), 0.15f).SetLoops(2, LoopType.Incremental).SetEase(Ease.Linear);

        img.DOFade(1, 0.3f);
    }

    protected override void OnClose()
    {
        base.OnClose();

        ClearFreezingImg();
        ClosePropTimer();
    }

    /// <summary>
    /// Player Two uses the second image and tweener. Any other non-None index uses the first.
    /// </summary>
    void ShowFreezingImg(EPlayerIndex pIndex, bool state)
    {
        if (pIndex == EPlayerIndex.None)
        {
            return;
        }

        UnityEngine.UI.Image img = bingdongtexiao1;
        Tweener tweener = bingdongTweener1;

        if (pIndex == EPlayerIndex.Two)
        {
            img = bingdongtexiao2;
            tweener = bingdongTweener2;
        }

        if (tweener != null)
        {
            // Kill(true) completes the running fade at once, so a rapid toggle starts from that
            // fade's final alpha.
            tweener.Kill(true);
        }

        // The tweener is a local copy, so the new fade is written back into the matching field
        // below.
        tweener = img.DOFade(state ? 1 : 0, 0.2f);

        if (pIndex == EPlayerIndex.Two)
        {
            bingdongTweener2 = tweener;
        }
        else
        {
            bingdongTweener1 = tweener;
        }
    }

    void ClearFreezingImg()
    {
        // Kill(false) stops the fades where they are, and the alpha is then set to 0 directly.
        bingdongTweener1.Kill(false);
        bingdongTweener2.Kill(false);

        bingdongtexiao1.color = new UnityEngine.Color(1, 1, 1, 0);
        bingdongtexiao2.color = new UnityEngine.Color(1, 1, 1, 0);
    }

    void GetAnimComp()
    {
        // Children are found by fixed path under the UI root, so renaming them in the prefab
        // breaks these lookups.
        animUp = Tran_UIRoot.Find("propTimer_up").GetComponent<FightUI_TimerAnim>();
        animDown = Tran_UIRoot.Find("propTimer_down").GetComponent<FightUI_TimerAnim>();

        bingdongtexiao1 = Tran_UIRoot.Find("bingdongGroup/bingdong1").GetComponent<UnityEngine.UI.Image>();
        bingdongtexiao2 = Tran_UIRoot.Find("bingdongGroup/bingdong2").GetComponent<UnityEngine.UI.Image>();
    }

    void ShowPropTimer(EPlayerIndex index, float time)
    {
        if (index == EPlayerIndex.One)
        {
            animDown.ShowAnim(time);
            TimerScaleAni(Gobj_propTimer_down.transform);
        }
        else
        {
            animUp.ShowAnim(time);
            TimerScaleAni(Gobj_propTimer_up.transform);
        }
    }

    /// <summary>
    /// A quick pop: the timer scales to 1.5 in 0.1 s, then back to 1 in 0.1 s.
    /// </summary>
    void TimerScaleAni(UnityEngine.Transform timer)
    {
        timer.DOScale(1.5f, 0.1f).OnComplete(() =>
        {
            timer.DOScale(1f, 0.1f);
        });
    }

    void ClosePropTimer()
    {
        animUp.CloseAnim();
        animDown.CloseAnim();
    }
}
