/*
 * Keeps the player's saved progress in PlayerPrefs. This covers a gold balance cached in Gold, a
 * remove-ads flag, and one-time or counted markers for the store rating, a next-day gift,
 * double-purchase products, pack clicks, app opens and daily share rewards. Initialize must run
 * before Gold or isRemoveBanner are read, because both stay zero until loaded. Most markers are
 * flags where the key merely existing means "done", so the stored value is never read back. Gold
 * changes are written at once and announced through MessageCenter.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PlayerData : Singleton<PlayerData> {

    public PlayerData() {
    }

    public int Gold {
        get;
        private set;
    }

    /// <summary>
    /// 是否激活了移除广告
    /// </summary>
    private int _isHaveBanner;

    /// <summary>
    /// Setting this only changes memory: SaveHaveBanner must be called to store it, and
    /// LoadIsHaveBanner overwrites it from storage.
    /// </summary>
    public bool isRemoveBanner {
        get {
            return _isHaveBanner > 0;
        }
        set {
            _isHaveBanner = value ? 1 : 0;
        }
    }


    public void Initialize() {
        // The default applies only when the gold key has never been written, as on a first run.
        Gold = PlayerPrefs.GetInt("PLAYER_GOLD_KEY", GlobalConst.PLAYER_DEFAULT_GOLD);
        LoadIsHaveBanner();
    }

    public void Uninitialize() {
    }


    /// <summary>
    /// 当前金币是否足够
    /// </summary>
    public bool IsGoldEnough(int num, bool needTip = false) {
        // Example: with Gold 50 and num 80 this returns false and, when needTip is set, shows the
        // hint string with id 5.
        bool enough = Gold >= num;
        if(!enough && needTip) {
            HintManager.Instance.ShowHint(CommonString.GetStringByID(5));
        }
        return enough;
    }

    /// <summary>
    /// 消耗金币
    /// </summary>
    public void ReduceGold(int num) {
        // Non-positive amounts and overdrafts are ignored without any hint or notification, so
        // callers that need feedback check IsGoldEnough first.
        if(num <= 0) {
            return;
        }

        if(Gold < num) {
            return;
        }

        Gold -= num;
        PlayerPrefs.SetInt("PLAYER_GOLD_KEY", Gold);
        MessageCenter.Instance.SendNotification((uint)MessageID.UpdateGold);
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    public void AddGold(int num) {
        if(num <= 0) {
            return;
        }
        // Example: Gold 120 and AddGold(30) stores 150, sends UpdateGold, shows "Coin +30" and
        // plays the "coin" sound at 0.8.
        Gold += num;
        PlayerPrefs.SetInt("PLAYER_GOLD_KEY", Gold);
        MessageCenter.Instance.SendNotification((uint)MessageID.UpdateGold);
        HintManager.Instance.ShowHint(string.Format("Coin +{0}", num));
        SoundManager.Instance.PlayerSound("coin", 0.8f);
    }

    /// <summary>
    /// 保存移除广告状态
    /// </summary>
    public void SaveHaveBanner() {
        // Stores the 1 or 0 held in the backing field, which is exactly what LoadIsHaveBanner
        // reads back.
        PlayerPrefs.SetInt("IsHaveBanner", _isHaveBanner);
    }

    public void LoadIsHaveBanner() {
        _isHaveBanner = PlayerPrefs.GetInt("IsHaveBanner", 0);
    }

    #region 评分
    public static event System.Action eventUpdateRate;

    /// <summary>
    /// 是否需要显示商店评分
    /// </summary>
    public bool GetGotoMarket() {
        // True only while the SDK allows the market prompt and SetGotoMarket has not yet recorded
        // a rating.
        return InlandSdkTools.instance.ShowMarket() && !PlayerPrefs.HasKey(key_GotoMarket);
    }
    private string key_GotoMarket = "key_GotoMarket";
    /// <summary>
    /// 设置应用商店评分完毕
    /// </summary>
    public void SetGotoMarket() {
        // Any value works, because GetGotoMarket tests only whether the key exists;
        // eventUpdateRate subscribers are then told to refresh.
        PlayerPrefs.SetInt(key_GotoMarket, 1);
        if(eventUpdateRate != null) {
            eventUpdateRate();
        }
    }

    #endregion


    #region 每日获得礼包
    public static event System.Action eventUpdateNextDayState;

    /// <summary>
    /// 设置倒计时的开始时间
    /// </summary>
    public void SetNextDayGiftTime() {
        // Only the first call records a time; later calls keep the original stamp so the countdown
        // has a fixed start.
        if(!PlayerPrefs.HasKey(key_NextDayGift_Time)) {
            PlayerPrefs.SetString(key_NextDayGift_Time, DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }
    }
    private const string key_NextDayGift_Time = "key_NextDayGift_Time";
    /// <summary>
    /// 获局倒计时的初始时间
    /// </summary>
    /// <returns></returns>
    public DateTime GetNextDayGiftTime() {
        SetNextDayGiftTime();
        // The call above guarantees the key exists, so the fallback default is not used; the
        // invariant culture matches the format used when writing.
        return Convert.ToDateTime(PlayerPrefs.GetString(key_NextDayGift_Time, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
    }

    private const string key_NextDayGift_Get = "key_NextDayGift_Get";
    /// <summary>
    /// 是否能获取次日礼包
    /// </summary>
    public bool HasNextDayGift() {
        // Stays claimable until GetNextDayGift writes the key; this check does not look at
        // GetNextDayGiftTime.
        return !PlayerPrefs.HasKey(key_NextDayGift_Get);
    }
    /// <summary>
    /// 获取次日礼包
    /// </summary>
    public void GetNextDayGift() {
        PlayerPrefs.SetInt(key_NextDayGift_Get, 1);
        if(eventUpdateNextDayState != null) {
            eventUpdateNextDayState();
        }
    }
    private const string key_TipNextGift = "key_TipNextGift";
    /// <summary>
    /// 是否提示次日礼包
    /// </summary>
    /// <returns></returns>
    public bool GetTipNextGift() {
        // Returns true until SetTipNextGift has run once.
        return !PlayerPrefs.HasKey(key_TipNextGift);
    }

    /// <summary>
    /// 设置提示次日礼包
    /// </summary>
    public void SetTipNextGift() {
        PlayerPrefs.SetInt(key_TipNextGift, 1);
    }
    #endregion

    #region 双倍购物数据
    private const string key_double_product = "key_double_product_";
    /// <summary>
    /// 是否可以购买双倍
    /// </summary>
    public bool BuyDoubleState(string productId) {
        // Each product gets its own key made by appending productId to the prefix, and stays
        // purchasable until SetDoubleState marks it.
        return !PlayerPrefs.HasKey(key_double_product + productId);
    }
    /// <summary>
    /// 购买商品
    /// </summary>
    public void SetDoubleState(string productId) {
        PlayerPrefs.SetInt(key_double_product + productId, 1);
    }
    #endregion

    #region 多次点击打开礼包
    private const string key_clickPackTime = "key_clickPackTime_";
    public void SetClickPackTime(string packID) {
        // Per-pack counter incremented by read-then-write; a pack never clicked reads 0, so the
        // first call stores 1.
        int m_time = GetClickPackTime(packID);
        PlayerPrefs.SetInt(key_clickPackTime + packID, m_time + 1);
    }
    public int GetClickPackTime(string packID) {
        return PlayerPrefs.GetInt(key_clickPackTime + packID, 0);
    }
    #endregion

    #region 记录用户点击进入游戏次数
    private const string key_AppOpenTime = "key_AppOpenTime";
    public void SetAppOpen() {
        // Same read-then-write increment as the pack counter, kept under a single key for the
        // whole app.
        int m_time = GetAppOpen();
        PlayerPrefs.SetInt(key_AppOpenTime, m_time + 1);
    }
    public int GetAppOpen() {
        return PlayerPrefs.GetInt(key_AppOpenTime, 0);
    }
    #endregion

    #region 点击领取Share奖励
    static string key_shareTime = "key_shareTime";
    static string key_shareCount = "key_shareCount";
    public static event System.Action eventUpdateShareCount;
    /// <summary>
    /// 根据share领取时间的记录回溯领取数量
    /// </summary>
    private void UpdateShareCount() {
        // Compares calendar days of the last recorded claim and now; on the same day the count is
        // left as it is.
        DateTime m_shareTime = Last_shareTime;
        DateTime m_nowTime = DateTime.Now;

        // A stamp on a later day than now, as when the clock was moved back, pins the count at the
        // daily maximum so nothing can be claimed.
        if(m_shareTime.Year > m_nowTime.Year
            || m_shareTime.Year == m_nowTime.Year && m_shareTime.DayOfYear > m_nowTime.DayOfYear) {
            idx_shareCount = maxidx_shareCount;
            return;
        }

        // Any earlier day resets the count and restamps now. Example: 5 claims yesterday gives a
        // count of 0 today.
        if(m_shareTime.Date != m_nowTime.Date) {
            idx_shareCount = 0;
            SaveShareTime();
            return;
        }

    }
    /// <summary>
    /// 领取Share分享奖励
    /// </summary>
    /// <returns></returns>
    public bool GetShareGift() {
        // The check applies any day rollover first, then one share is spent and the time restamped
        // so the claim counts for today.
        if(CanGetShareGift()) {
            idx_shareCount += 1;
            SaveShareTime();
            if(eventUpdateShareCount != null) {
                eventUpdateShareCount();
            }
            return true;
        } else {
            return false;
        }
    }
    string _last_shareTime = string.Empty;
    private DateTime Last_shareTime {
        get {
            // The empty string marks "not cached yet". If storage is empty too, SaveShareTime
            // stamps now, so the very first read treats today as the last claim day.
            if(_last_shareTime == string.Empty) {
                _last_shareTime = PlayerPrefs.GetString(key_shareTime, string.Empty);
            }
            if(_last_shareTime == string.Empty) {
                SaveShareTime();
            }
            return Convert.ToDateTime(_last_shareTime, CultureInfo.InvariantCulture);
        }
    }
    private void SaveShareTime() {
        _last_shareTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key_shareTime, System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 当天最大奖励份数
    /// </summary>
    int _maxidx_shareCount = -1;
    /// <summary>
    /// Resolved once and cached; a negative SHARE_LIMIT falls back to 200.
    /// </summary>
    int maxidx_shareCount {
        get {
            if(_maxidx_shareCount < 0) {
                _maxidx_shareCount = GlobalConst.SHARE_LIMIT;
                if(_maxidx_shareCount < 0) {
                    _maxidx_shareCount = 200;
                }
            }
            return _maxidx_shareCount;
        }
    }
    /// <summary>
    /// 当前份数
    /// </summary>
    int _idx_shareCount = -1;
    int idx_shareCount {
        get {
            // Always rereads PlayerPrefs, so the stored value wins and the backing field only
            // mirrors it.
            _idx_shareCount = PlayerPrefs.GetInt(key_shareCount, 0);
            return _idx_shareCount;
        }
        set {
            _idx_shareCount = value;
            PlayerPrefs.SetInt(key_shareCount, _idx_shareCount);
        }
    }

    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    /// <returns></returns>
    public bool CanGetShareGift() {
        // Example: with a limit of 3 and 3 claims stored from yesterday, the update resets the
        // count to 0 and this returns true.
        UpdateShareCount();
        return idx_shareCount < maxidx_shareCount;
    }
    #endregion


}
