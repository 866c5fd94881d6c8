/*
 * Wraps the native SDK bridge InlandSdkTools with the game's ad rules: nothing is shown when the
 * SDK reports ads excluded, and interstitials and banners are suppressed once the player's
 * purchase total reaches the no-ads threshold. Banner visibility is tracked in bannerstate; while
 * the component is enabled, purchase updates call UpdateBannerState, and ADClose starts a timed
 * show/hide banner loop through Scheduler. For reward videos, PlayAwardVideo checks availability
 * and shows the video, then the SDK's ShowAwardVideoCallBack and AwardVideoClose callbacks raise
 * static events for listeners.
 */
using UnityEngine;

/// <summary>
/// 广告类：后续可以接入平台
/// </summary>
public class GameADManager : MonoBehaviour {

    /// <summary>
    /// Lazily adds the component to the scene object named "Main" and returns null when that object
    /// is absent; Awake keeps the first instance registered.
    /// </summary>
    private static GameADManager m_Instance = null;
    public static GameADManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject parent = GameObject.Find("Main");
                if (parent != null)
                {
                    m_Instance = parent.AddComponent<GameADManager>();
                }
            }
            return m_Instance;  
        }
    }

    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    public bool IncludeAD
    {
        get
        {
            return InlandSdkTools.instance.IncludeAD();
        }
    }

    public bool IncentiveAd
    {
        get
        {
            return InlandSdkTools.instance.ShowState("incentive_ad");
        }
    }

    public bool HasAwardVideoAD(string eventtype)
    {
        int state = InlandSdkTools.instance.HasAwardVideoAD(eventtype);
        // Only SDK states 3 and 5 count as a video being available; every other value returns
        // false.
        return (state == 3 || state == 5);
    }

    public static event System.Action eventUpdateAdState;

    private bool _isopenad = false;
    public bool isOpenAd
    {
        get
        {
            return _isopenad;
        }
        set
        {
            // Every assignment raises eventUpdateAdState, even when the value is unchanged.
            _isopenad = value;

            if (eventUpdateAdState != null)
            {
                eventUpdateAdState();
            }
        }
    }

    public bool NoAds()
    {
        // Compares the total spent reported by PurchaserManager with its no-ads threshold;
        // reaching it exactly already counts.
        return PurchaserManager.instance.GetAllMonetary() >= PurchaserManager.NOAD_MONETARY;
    }

    //付费去广告
    private void OnDisable()
    {
        PurchaserManager.eventUpdateAllMonetary -= Purchaser_eventUpdateBanner;
    }

    //付费去广告
    private void OnEnable()
    {
        // Subscribed only while enabled, and OnDisable removes the same handler, so a disabled
        // manager gets no purchase updates.
        PurchaserManager.eventUpdateAllMonetary += Purchaser_eventUpdateBanner;
    }

    //付费去广告
    private void Purchaser_eventUpdateBanner()
    {
        UpdateBannerState();
    }

    public void Initialize()
    {
        IniAds(true);
    }

    public void IniAds(bool isgdpr)
    {
        // The editor and desktop platforms return before any SDK call.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        { return; }
        isOpenAd = false;

        // Queries availability for every AwardAdType name through the SDK; the results are not
        // kept here.
        foreach (object item in System.Enum.GetValues(typeof(AwardAdType)))
        {
            HasAwardVideoAD(item.ToString());
        }
    }

    private bool bannerstate = false;
    public void ShowBannerAd(string eventtype = "main", bool isbottom = true)
    {
        if (!IncludeAD)
        { return; }
        InlandSdkTools.instance.ShowBannerAd(eventtype, isbottom);
        // bannerstate is set only after the SDK call and only when ads are included; HideBannerAd
        // clears it in every case.
        bannerstate = true;
    }

    public void HideBannerAd()
    {
        InlandSdkTools.instance.HideBannerAd();
        bannerstate = false;
    }

    private bool getaward = false;
    public bool ShowAwardVideo(string eventtype)
    {
        if (!IncludeAD)
        { return false; }
        // Cleared before showing so a reward from an earlier video does not carry over to this
        // one.
        getaward = false;
        return InlandSdkTools.instance.ShowAwardVideo(eventtype);
    }
    public static event System.Action<string> eventAwardVideoCallBack;
    public static event System.Action eventAwardVideoClose;
    public void ShowAwardVideoCallBack(string msg)
    {
        InlandSdkTools.instance.CustomEvent("AD_Finish_" + msg);
        if (eventUpdateAdState != null)
        {
            eventUpdateAdState();
        }
        getaward = true;
        if (eventAwardVideoCallBack != null)
        {
            eventAwardVideoCallBack(msg);
        }
    }
    public void AwardVideoClose(string msg)
    {
        // Only close messages naming an AwardAdType member are handled; any other message raises
        // no event.
        if (msg != string.Empty && IsAwardType(msg))
        {
            HasAwardVideoAD(msg);
            if (getaward)
            { getaward = false; }
            else
            { 
            }
            if (eventAwardVideoClose != null)
            { eventAwardVideoClose(); }
        }
    }
    private bool IsAwardType(string msg)
    {
        return System.Enum.IsDefined(typeof(AwardAdType), msg);
    }

    //播放插屏广告
    public void ShowInterstitial(string eventtype)
    {
        if (!IncludeAD)
        { return; }
        bool noads = NoAds();
        if (noads) { return; }

        MonoSingleton<GameAnalyticsManager>.Instance.Ad_Interstitial(eventtype);
        InlandSdkTools.instance.ShowInterstitial(eventtype);
    }

    //播放插屏视频
    public void ShowInterstitialVideoAd(string eventtype)
    {
        if (!IncludeAD)
        { return; }
        bool noads = NoAds();
        if (noads) { return; }
        
        MonoSingleton<GameAnalyticsManager>.Instance.Ad_InterstitialVideo(eventtype);
        InlandSdkTools.instance.ShowInterstitialVideoAd(eventtype);
    }

    /// <summary>
    /// 根据未删除广告的情况启用与禁用banner
    /// </summary>
    public void UpdateBannerState()
    {
        // Reaching the no-ads total hides the banner; otherwise the banner is shown only if it is
        // not already marked shown.
        bool noads = NoAds();
        if (noads)
        {
            HideBannerAd();
        }
        else
        {
            if (bannerstate == false)
            {
                ShowBannerAd();
            }
        }
    }

    public void PlayAwardVideo(string eventtype)
    {
        // In the Windows editor the reward and close callbacks run at once, so listeners see a
        // finished video without the SDK.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ShowAwardVideoCallBack(eventtype);
            AwardVideoClose(eventtype);
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
        }
        if (HasAwardVideoAD(eventtype))
        {
            if (eventUpdateAdState != null)
            {
                eventUpdateAdState();
            }
            ShowAwardVideo(eventtype);
        }
        else
        {
        }
    }

    public int BannerCloseCount
    {
        get { return _bannerCloseCount; }
    }
    private int _bannerCloseCount = 0;
    private float closeAdTime = 0;
    public void ADClose(string msg)
    {
        // Acts only while the banner is marked shown and only on messages with exactly two
        // comma-separated parts; closes are counted only when the first part is "BANNER".
        if (!bannerstate)
        {
            return;
        }

        string[] msgs = msg.Split(',');

        if (msgs.Length != 2)
        {
            return;
        }

        if (msgs[0] == "BANNER")
        {
            _bannerCloseCount++;
        }

        // Pending show and hide timers are removed so one loop at most runs; below 3 closes the
        // banner returns after count * 60, e.g. the second close gives 120, and from the third
        // close on nothing is rescheduled.
        Scheduler.Instance.RemoveTimer(ShowBanner);
        Scheduler.Instance.RemoveTimer(HideBanner);
        if (_bannerCloseCount < 3)
        {
            Scheduler.Instance.AddTimer(_bannerCloseCount * 60, false, ShowBanner);
            closeAdTime = Time.time;
        }
    }
    /// <summary>
    /// Show and hide alternate: shown for 25, hidden for 5, repeating until ShowBanner finds
    /// bannerstate false or ads excluded.
    /// </summary>
    public void ShowBanner()
    {
        if (!IncludeAD)
        { return; }
        if (!bannerstate) { return; }
        InlandSdkTools.instance.ShowBannerAd();
        Scheduler.Instance.AddTimer(25, false, HideBanner);
    }
    public void HideBanner()
    {
        InlandSdkTools.instance.HideBannerAd();

        Scheduler.Instance.AddTimer(5, false, ShowBanner);
    }

}
