/*
 * Runs the shop's reward-video button. ClickSeeAD asks AdController for a shop video. OnReward
 * pays the gold and starts a cool-down, and Tick, registered with Scheduler only while cooling
 * down, redraws the button until the time is up. The button and label may be detached and
 * reattached at any time, and the cool-down goes on without them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The shop's "video for coins" button: a watched video pays GlobalConst.SEE_ADS_AWARD, then a cool-down
public class CoinAdsManager : Singleton<CoinAdsManager>
{
    private const float COOL_DOWN = 15f;

    private UIButton _btn;
    private Text _timer;
    private bool _coolingDown;
    private float _readyTime;

    public void SetAdBtn(UIButton btn, Text timer)
    {
        _btn = btn;
        _timer = timer;
        Refresh();
        MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.shop, EAdAnaState.showbtn);
    }

    public void ClearAdBtn()
    {
        _btn = null;
        _timer = null;
    }

    public void ClickSeeAD()
    {
        if (_coolingDown)
        {
            return;
        }
        MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.shop, EAdAnaState.clickbtn);
        MonoSingleton<AdController>.Instance.ShowIncentivizedAd(true, OnReward, AwardAdType.shop);
    }

    private void OnReward(string type)
    {
        // A reward for another ad type, or one that arrives during the cool-down, pays nothing.
        if (type != AwardAdType.shop.ToString() || _coolingDown)
        {
            return;
        }
        Singleton<PlayerData>.Instance.AddGold(GlobalConst.SEE_ADS_AWARD);
        _coolingDown = true;
        // Unscaled time, so the cool-down still runs while Time.timeScale is 0.
        _readyTime = Time.unscaledTime + COOL_DOWN;
        Scheduler.Instance.AddUpdator(Tick);
        Refresh();
    }

    private void Tick()
    {
        if (Time.unscaledTime >= _readyTime)
        {
            _coolingDown = false;
            Scheduler.Instance.RemoveUpdator(Tick);
        }
        Refresh();
    }

    private void Refresh()
    {
        // With no button attached nothing is drawn, but Tick keeps counting.
        if (_btn == null)
        {
            return;
        }
        _btn.interactable = !_coolingDown;
        // Rounds up, so a partial second shows as a whole one: 14.2 s left gives 15, shown as
        // "00:15".
        int left = (int)Math.Ceiling(_readyTime - Time.unscaledTime);
        _timer.text = _coolingDown ? string.Format("{0:D2}:{1:D2}", left / 60, left % 60) : string.Empty;
    }
}
