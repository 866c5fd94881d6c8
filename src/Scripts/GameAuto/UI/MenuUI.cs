/*
 * Drives the main menu by wiring each menu button to a handler that mostly opens another screen
 * through UIManager, sometimes after an analytics call. The sign, rate, next-day and share buttons
 * and the achievement animation are recomputed on every show. While the menu is open they are kept
 * current through two static PlayerData events and three notification IDs. OnShow subscribes to
 * those events and OnClose unsubscribes, so the two must stay paired.
 */
using System.Collections.Generic;
using Fight;
using UnityEngine;


public class MenuUI : MenuUIBase
{
    public const string NAME = "MenuUI";
    /// <summary>
    /// Animator on the achievement button, played to "shake" or "idle" by NotifyShake; it is set in
    /// OnInitialize, so it is null before that.
    /// </summary>
    private Animator _achievementNotity;

    /// <summary>
    /// Called once from OnInitialize; each call adds listeners again, so a second call would make
    /// every button run its handler twice.
    /// </summary>
    private void BindingBtnEvent()
    {
        Btn_SinglePlay.onClick.AddListener(this.BtnEvnt_SinglePlay);
        Btn_MultiPlay.onClick.AddListener(this.BtnEvnt_MultiPlay);
        Btn_Setting.onClick.AddListener(this.BtnEvnt_Setting);
        Btn_Shop.onClick.AddListener(this.BtnEvnt_Shop);
        Btn_Stage.onClick.AddListener(this.BtnEvnt_Stage);
        Btn_Achievement.onClick.AddListener(this.BtnEvnt_Achievement);
        Btn_BuyGold.onClick.AddListener(this.BtnEvnt_BuyGold);
        Btn_Sign.onClick.AddListener(this.BtnEvnt_Sign);
        Btn_Rate.onClick.AddListener(this.BtnEvnt_Rate);
        Btn_NextDay.onClick.AddListener(this.BtnEvnt_NextDay);
        Btn_Share.onClick.AddListener(this.BtnEvnt_Share);
    }

    private void BtnEvnt_Share()
    {
        UIManager.Instance.ShowGameUI("ShareUI",false,OpenPackageUIEnum.Home);
    }

    private void BtnEvnt_NextDay()
    {
        UIManager.Instance.ShowGameUI(NextDayGiftUI.NAME, false,OpenPackageUIEnum.Home);
    }

    private void BtnEvnt_Rate()
    {
        UIManager.Instance.ShowGameUI(RateUI.NAME, false,OpenPackageUIEnum.Home);
    }

    private void BtnEvnt_Sign()
    {
        UIManager.Instance.ShowGameUI("LoginRewardUI", false,OpenPackageUIEnum.Home);
    }

    private void BtnEvnt_BuyGold()
    {
        // The second argument selects which shop tab opens; Btn_Shop passes EShopType.Ball
        // instead.
        UIManager.Instance.ShowGameUI("ShopUI", EShopType.Gold);
    }

    private void BtnEvnt_Achievement()
    {
        GameAnalyticsManager.Instance.OpenAchievement_MenuUI();
        UIManager.Instance.ShowGameUI("AchievementUI");
    }

    private void BtnEvnt_SinglePlay()
    {
        UIManager.Instance.ShowGameUI("DifficultyUI");
        GameAnalyticsManager.Instance.MenuUIClick_1P();
    }

    /// <summary>
    /// Skips the difficulty screen: sets the fight to multiplayer at fixed level 101, then switches
    /// Main to the "FightState" state before logging analytics.
    /// </summary>
    private void BtnEvnt_MultiPlay()
    {
        FightManager.Instance.SetGameType(EGameType.Multi);
        FightManager.Instance.CurLevelID = 101;
        Main.Instance.ChangeState("FightState");
        GameAnalyticsManager.Instance.MenuUIClick_2P();
        GameAnalyticsManager.Instance.P2Start();
    }

    private void BtnEvnt_Setting()
    {
        UIManager.Instance.ShowGameUI(SettingUI.NAME);
    }

    private void BtnEvnt_Shop()
    {
        GameAnalyticsManager.Instance.OpenShop_MenuUI();
        UIManager.Instance.ShowGameUI("ShopUI", EShopType.Ball);
    }

    private void BtnEvnt_Stage()
    {
        GameAnalyticsManager.Instance.MenuUIClick_Stage();
        UIManager.Instance.ShowGameUI("LevelUI");
    }

    /// <summary>
    /// Lists the message IDs this screen handles; NotificationHandle needs a branch for each, and
    /// 21 is matched there as a raw number.
    /// </summary>
    public override List<uint> NotificationRegister()
    {
        var msgList = new List<uint>();
        msgList.Add((uint)MessageID.UpdateGold);
        msgList.Add((uint)ENotifyDefine.UpdataActivityButton);
        msgList.Add(21u);
        return msgList;
    }

    /// <summary>
    /// IDs not in NotificationRegister fall through with no effect; content is never read.
    /// </summary>
    public override void NotificationHandle(uint msgID, params object[] content)
    {
        if (msgID==(uint)MessageID.UpdateGold)
        {
            Txt_GoldNum.text = PlayerData.Instance.Gold.ToString();
        }
        else if (msgID==(uint)ENotifyDefine.UpdataActivityButton)
        {
            // The activity notification hides the sign button; only the next OnShow, which asks
            // LoginRewardUI, can show it again.
            Btn_Sign.gameObject.SetActive(false);
        }
        else if (msgID == 21u)
        {
            NotifyShake(_achievementNotity,AchieveManager.Instance.CanGetAwardCount > 0);
        }
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
        _achievementNotity = Btn_Achievement.GetComponent<Animator>();
    }
    
    /// <summary>
    /// Refreshes every player-dependent element, because nothing on this screen is updated while it
    /// is closed and unsubscribed.
    /// </summary>
    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // These are static events: without the matching removal in OnClose, each show would add
        // another handler and UpdateRate would run once per past show.
        PlayerData.eventUpdateRate +=UpdateRate;
        PlayerData.eventUpdateNextDayState += UpdateNextDay;
        
        Txt_GoldNum.text = PlayerData.Instance.Gold.ToString();
        Btn_Sign.gameObject.SetActive(LoginRewardUI.NeedShowLoginRewardBtn());
        UpdateRate();
        NotifyShake(_achievementNotity,AchieveManager.Instance.CanGetAwardCount > 0);
        UpdateNextDay();
        Btn_Share.gameObject.SetActive(InlandSdkTools.instance.ShowState("share"));
    }

    protected override void OnClose()
    {
        base.OnClose();
        PlayerData.eventUpdateRate -=UpdateRate;
        PlayerData.eventUpdateNextDayState -= UpdateNextDay;
    }

    private void UpdateNextDay()
    {
        Btn_NextDay.gameObject.SetActive(PlayerData.Instance.HasNextDayGift());
    }

    private void UpdateRate()
    {
        Btn_Rate.gameObject.SetActive(PlayerData.Instance.GetGotoMarket());
    }

    /// <summary>
    /// Plays "shake" when at least one achievement award can be collected (CanGetAwardCount &gt;
    /// 0), otherwise "idle".
    /// </summary>
    private void NotifyShake(Animator animator,bool state)
    {
        if (state )
        {
            animator.Play("shake");
        }
        else
        {
            animator.Play("idle");
        }
    }

    public void RmoveAds()
    {

    }

    /// <summary>
    /// Saves the banner-removal flag before hiding and destroying the banner, then logs the
    /// purchase.
    /// </summary>
    public void RmoveAdsCallBack()
    {
        PlayerData.Instance.isRemoveBanner = true;
        PlayerData.Instance.SaveHaveBanner();
        AdController.Instance.HideBannerAd();
        AdController.Instance.DestroyBannerAd();
        GameAnalyticsManager.Instance.PurchaseNoAD();
    }
}
