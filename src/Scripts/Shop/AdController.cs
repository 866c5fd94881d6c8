using System;
using Fight;

// Ad policy over GameADManager: reward videos, the banner, and interstitials at the moments of a match
public class AdController : MonoSingleton<AdController>
{
    // every this many finished matches, an interstitial as the next one starts
    private const int PLAY_TIMES_PER_AD = 3;

    private Action<string> _onReward;
    private AwardAdType _rewardType;
    private int _playTimes;

    public override void Init()
    {
        base.Init();
        GameADManager.eventAwardVideoCallBack += OnAwardVideo;
        GameADManager.eventAwardVideoClose += ClearEvent;
        if (!Singleton<PlayerData>.Instance.isRemoveBanner)
        {
            GameADManager.instance.UpdateBannerState();
        }
    }

    public void ShowIncentivizedAd(bool showTip, Action<string> onReward, AwardAdType type)
    {
        if (!IsIncentivizedAdReady(type))
        {
            if (showTip)
            {
                Singleton<HintManager>.Instance.ShowHint(CommonString.GetStringByID(4));
            }
            return;
        }
        _onReward = onReward;
        _rewardType = type;
        GameADManager.instance.PlayAwardVideo(type.ToString());
    }

    public bool IsIncentivizedAdReady(AwardAdType type)
    {
        return !ForceCloseAwardADItems() && GameADManager.instance.HasAwardVideoAD(type.ToString());
    }

    // true when the reward-video buttons must be hidden
    public bool ForceCloseAwardADItems()
    {
        return !GameADManager.instance.IncludeAD || !GameADManager.instance.IncentiveAd;
    }

    // a video closed or a match started: a reward still pending is dropped
    public void ClearEvent()
    {
        _onReward = null;
    }

    public void GameStart(bool started)
    {
        if (!started)
        {
            _playTimes++;
        }
        else if (_playTimes > 0 && _playTimes % PLAY_TIMES_PER_AD == 0)
        {
            GameADManager.instance.ShowInterstitial(InterstitialAdType.noaction.ToString());
        }
    }

    public void GameOver(EGameType type, bool win)
    {
        InterstitialVideoAdType moment = type == EGameType.Multi ? InterstitialVideoAdType.end
            : win ? InterstitialVideoAdType.success : InterstitialVideoAdType.failed;
        GameADManager.instance.ShowInterstitialVideoAd(moment.ToString());
    }

    public void FightPauseUIOpen()
    {
        GameADManager.instance.ShowInterstitial(InterstitialAdType.pause.ToString());
    }

    public void FightPauseUIClose()
    {
        // play resumes: no ad at this moment
    }

    public void QuitFightByPlayerself()
    {
        GameADManager.instance.ShowInterstitialVideoAd(InterstitialVideoAdType.home.ToString());
    }

    public void HideBannerAd()
    {
        GameADManager.instance.HideBannerAd();
    }

    // the banner stays away: drop the timers that bring a closed banner back
    public void DestroyBannerAd()
    {
        Scheduler.Instance.RemoveTimer(GameADManager.instance.ShowBanner);
        Scheduler.Instance.RemoveTimer(GameADManager.instance.HideBanner);
    }

    private void OnAwardVideo(string msg)
    {
        Action<string> onReward = _onReward;
        _onReward = null;
        if (onReward != null)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(_rewardType, EAdAnaState.succeed);
            onReward(msg);
        }
    }
}
