/*
 * Bridges the game to an Android Java activity: each bridge method calls IniAnroid, which fetches
 * the current UnityPlayer activity once, then invokes a Java method with a fixed name and returns
 * its result where one is expected. The calls cover level and custom analytics events, payments,
 * store and sharing actions, ad display and availability, and remote config values. A callbacks
 * region receives string messages and forwards them to PurchaserManager, GameADManager and
 * PlayerData. Argument order and types in each object array must match the Java method they
 * target.
 */
using UnityEngine;

public class InlandSdkTools : MonoBehaviour {

    private static InlandSdkTools m_Instance = null;
    /// <summary>
    /// Reuses a component already in the scene; otherwise it creates one only if a "Main" object
    /// exists, parents it there and renames it "InlandSdk". Returns null when neither is found.
    /// </summary>
    public static InlandSdkTools instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(InlandSdkTools)) as InlandSdkTools;
                if (m_Instance == null && GameObject.Find("Main") != null)
                {//添加该游戏物体
                    m_Instance = new GameObject(typeof(InlandSdkTools).ToString(), typeof(InlandSdkTools)).GetComponent<InlandSdkTools>();
                    m_Instance.transform.parent = GameObject.Find("Main").transform;
                    m_Instance.gameObject.name = "InlandSdk";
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

    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    /// <summary>
    /// Does the JNI lookup only while jo is null; later calls reuse the cached activity, and every
    /// bridge method uses jo right after this call.
    /// </summary>
    void IniAnroid()
    {
        if (jo == null)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    private System.DateTime curdateTime;

    #region 内部统计
    /// <summary>
    /// 开始第几关
    /// </summary>
    public void LevelStart(uint bigID)
    {
        // Level ids are sent as "level_" plus the number, e.g. 12 becomes "level_12"; start, fail
        // and finish use the same format.
        string iLevel = string.Format("level_{0}", bigID);

        IniAnroid();
        jo.Call("startLevel", new object[]{ iLevel});
    }

    /// <summary>
    /// 在第几关失败
    /// </summary>
    public void LevelFail(uint bigID)
    {
        string iLevel = string.Format("level_{0}", bigID);

        IniAnroid();
        jo.Call("failLevel", new object[] { iLevel });
    }

    /// <summary>
    /// 第几关过关
    /// </summary>
    public void LevelFinish(uint bigID)
    {
        string iLevel = string.Format("level_{0}", bigID);

        IniAnroid();
        jo.Call("finishLevel", new object[] { iLevel });
    }

    /// <summary>
    /// 解锁了哪个难度章节的关卡
    /// </summary>
    public void OnUnlockStage(string segment, int stageId)
    {
        IniAnroid();
        jo.Call("onUnlockStage", new object[] { segment, stageId });
    }

    public void SavePlayerInfo(int level, int vip)
    {
        IniAnroid();
        jo.Call("savePlayerInfo", new object[] { level, vip });
    }
    public void Pay(double money,string productId, int num, double coin)
    {
        IniAnroid();
        // Calls Java "pay3" with amount, product id, count and coin value in that order.
        jo.Call("pay3", new object[] { money, productId, num, coin });
    }
    #endregion
    #region 自定义事件
    public void CustomEvent(string eventid)
    {
        IniAnroid();
        jo.Call("CustomEvent", new object[] {eventid });
    }
    public void CustomEventMap(string eventid,string key,string val)
    {
        IniAnroid();
        jo.Call("CustomEventMap", new object[] { eventid , key, val});
    }
    public void CustomEventMapString(string eventid, string val_str)
    {
        IniAnroid();
        jo.Call("CustomEventMapString", new object[] { eventid, val_str });
    }
    /// <summary>
    /// Unused typed values default to empty strings, and all seven slots are always sent.
    /// </summary>
    public void CustomEventObject(string eventid, string val_str = "", string val_int = "", string val_long = "",
        string val_float = "", string val_double = "", string val_short = "")
    {
        IniAnroid();
        jo.Call("CustomEventObject", new object[] { eventid, val_str, val_int, val_long, val_float, val_double,val_short});
    }
    #endregion

    #region 一些SDK接口
    public void GetStandardTime()
    {
        IniAnroid();
        // Java returns milliseconds; they are added to a 1970-01-01 base, e.g. 1500 gives 1.5
        // seconds after the base, and the result is stored in curdateTime.
        long dateVal = jo.Call<long>("getStandardTime");
        curdateTime = MillisecondsToDateTime(dateVal);
    }

    /// <summary>
    /// Returns the device's local time, not the value fetched by GetStandardTime.
    /// </summary>
    public System.DateTime NowTime
    {
        get
        {
            return System.DateTime.Now;
        }
    }
    private ulong GetDateTime(System.DateTime dt)
    {
        ulong val = 0;
        try
        {
            System.DateTime time1970 = new System.DateTime(1970, 1, 1);
            // Whole seconds since the 1970 base, with the fraction dropped by the cast, e.g. 90.7
            // seconds becomes 90; an exception returns 0.
            val = (ulong)(new System.TimeSpan(dt.Ticks - time1970.Ticks)).TotalSeconds;
        }
        catch (System.Exception)
        {
            return val;
        }
        return val;
    }
    private System.DateTime MillisecondsToDateTime(long milliseconds)
    {
        System.DateTime mtime = new System.DateTime(1970, 1, 1);
        mtime = mtime.AddMilliseconds(milliseconds);
        return mtime;
    }

    public float GetPayAmount()
    {
        IniAnroid();
        return jo.Call<float>("getPayAmount");
    }

    public float GetNoAdAmount()
    {
        IniAnroid();
        return jo.Call<float>("getNoAdAmount");
    }

    public void ExitSDK()
    {
        IniAnroid();
        jo.Call("exit");
    }

    public bool IsGotoMarket = false;
    public void GotoMarket()
    {
        // Set before the store opens and cleared again in GotoMarketCallBack.
        IsGotoMarket = true;
        IniAnroid();
        jo.Call("gotoMarket");
    }

    public void GameFourum()
    {
        IniAnroid();
        jo.Call("gameForum");
    }

    public void Share(string appname)
    {
        IniAnroid();
        jo.Call("share", new object[] { appname});
    }

    public void CallPhone(string phonenumber)
    {
        IniAnroid();
        jo.Call("callPhone", new object[] { phonenumber });
    }

    public bool CopyContent(string content)
    {
        IniAnroid();
        return jo.Call<bool>("copyContent", new object[] { content });
    }

    public bool skipQQChat(string number)
    {
        IniAnroid();
        return jo.Call<bool>("skipQQChat", new object[] { number });
    }

    public bool joinQQGroup(string qqgroup)
    {
        IniAnroid();
        jo.Call("joinQQGroup", new object[] { qqgroup });
        // Returns false whatever the Java call does, since the call is made without a result type.
        return false;
    }

    public string GetSDKVersion()
    {
        IniAnroid();
        return jo.Call<string>("GetSDKVersion");
    }

    public bool IncludeAD()
    {
        IniAnroid();
        return jo.Call<bool>("includeAD");
    }

    public int HasAwardVideoAD(string eventtype)
    {
        IniAnroid();
        // Returns the raw state code; GameADManager treats 3 and 5 as available.
        return jo.Call<int>("hasAwardVideoAD", new object[] { eventtype });
    }

    public bool ShowState(string key)
    {
        IniAnroid();
        return jo.Call<bool>("showState", new object[] { key });
    }

    public bool ShowLogin()
    {
        IniAnroid();
        return jo.Call<bool>("showLogin");
    }

    public bool ShowBuy()
    {
        IniAnroid();
        return jo.Call<bool>("showBuy");
    }
    public bool ShowMarket()
    {
        IniAnroid();
        return jo.Call<bool>("showMarket");
    }

    public bool ShowAdTip()
    {
        IniAnroid();
        return jo.Call<bool>("showADTip");
    }

    public void UseCDKEY(string code)
    {
        IniAnroid();
        jo.Call("useCDKEY", new object[] { code });
    }

    public void BuyProduct(Product product)
    {
        IniAnroid();
        // The price is cast to int before sending; Java "pay" receives price, id, name and
        // description in that order.
        jo.Call("pay", new object[] { (int)product.price, product.productId, product.productName, product.productDesc });
    }

    #endregion

    public void CheckPay()
    {
        IniAnroid();
        jo.Call("checkPay");
    }

    #region 广告---------------------------------------------------
    public void ShowBannerAd(string eventtype = "main", bool isbottom = true)
    {
        IniAnroid();
        // Only isbottom chooses between the bottom and top Java methods; eventtype is not passed
        // on.
        if (isbottom)
        { jo.Call("openBannerADBottom"); }
        else
        { jo.Call("openBannerADTop"); }
    }

    public void HideBannerAd()
    {
        IniAnroid();
        jo.Call("closeBannerAD");
    }

    public bool ShowAwardVideo(string eventtype)
    {
        IniAnroid();
        return jo.Call<bool>("openAwardVideoAD", new object[] { eventtype });
    }

    public void ShowInterstitial(string eventtype)
    {
        IniAnroid();
        jo.Call("openInterstitialAD", new object[] { eventtype });
    }
    /// <summary>
    /// 显示插屏视频
    /// </summary>
    public void ShowInterstitialVideoAd(string eventtype)
    {
        IniAnroid();
        jo.Call("showInterstitialVideoAd", new object[] { eventtype });
    }

    public bool HasNative(string eventtype)
    {
        IniAnroid();
        return jo.Call<bool>("hasNative", new object[] { eventtype });
    }
    public void ShowNativeAd(string eventType, int x, int y, int w, int h)
    {
        IniAnroid();
        jo.Call("showNativeAd", new object[] { eventType, x, y, w, h});
    }
    public void HideNativeAd()
    {
        IniAnroid();
        jo.Call("hideNativeAd");
    }
    public void CloseNativeAd() {
        IniAnroid();
        jo.Call("closeNativeAd");
    }
    public void SetNativeAdSize(int width, int height)
    {
        IniAnroid();
        jo.Call("setNativeAdSize", new object[] { width, height});
    }
    #endregion

    #region 回调接口
    /// <summary>
    /// Each callback takes one string and hands it unparsed to the matching manager.
    /// </summary>
    public void CheckPayCallBack(string productId)
    {
        PurchaserManager.instance.CheckPayCallBack(productId);
    }

    public void OnPurchaseSuccess(string productId)
    {
        PurchaserManager.instance.OnPurchaseSuccess(productId);
    }
    public void OnPurchaseFailed(string msg)
    {
        PurchaserManager.instance.OnPurchaseFailed(msg);
    }

    public void ShowAwardVideoCallBack(string msg)
    {
        GameADManager.instance.ShowAwardVideoCallBack(msg);
    }

    public void AwardVideoClose(string msg)
    {
        GameADManager.instance.AwardVideoClose(msg);
    }

    public void UseRedemptionSuccess(string productId)
    {
        PurchaserManager.instance.UseRedemptionSuccess(productId);
    }

    public void UseRedemptionFailed(string msg)
    {
        PurchaserManager.instance.UseRedemptionFailed(msg);
    }

    public void GotoMarketCallBack(string productId)
    {
        IsGotoMarket = false;
        // RATE_GOLD is granted and the market flag is set only when PlayerData.GetGotoMarket
        // returns true; RateUI is closed in every case.
        if (Singleton<PlayerData>.Instance.GetGotoMarket())
        {
            Singleton<PlayerData>.Instance.AddGold(GlobalConst.RATE_GOLD);
            Singleton<PlayerData>.Instance.SetGotoMarket();
            CommonFunction.SendReceiveSuccess(PackageTypeEnum.Rate, RateUI.openUI,RateUI.isself,
                                    Singleton<PlayerData>.Instance.CanGetShareGift(), false);
        }
        Singleton<UIManager>.Instance.CloseGameUI("RateUI", null);
    }
    #endregion

    #region banner白名单
    public void ADClose(string msg)
    {
        // The comma-separated message is passed on whole; GameADManager does the splitting and
        // counting.
        GameADManager.instance.ADClose(msg);
    }
    #endregion

    #region 服务器参数
    public string GetConfigString(string key)
    {
        IniAnroid();
        // Each getter reads a server config value by key through a Java method matching the return
        // type, so the key must be read with the type it was set as.
        return jo.Call<string>("GetConfigString", new object[] { key });
    }

    public int GetConfigInt(string key)
    {
        IniAnroid();
        return jo.Call<int>("GetConfigInt", new object[] { key });
    }

    public long GetConfigLong(string key)
    {
        IniAnroid();
        return jo.Call<long>("GetConfigLong", new object[] { key });
    }

    public float GetConfigFloat(string key)
    {
        IniAnroid();
        return jo.Call<float>("GetConfigFloat", new object[] { key });
    }

    public double GetConfigDouble(string key)
    {
        IniAnroid();
        return jo.Call<double>("GetConfigDouble", new object[] { key });
    }

    public bool GetConfigBoolean(string key)
    {
        IniAnroid();
        return jo.Call<bool>("GetConfigBoolean", new object[] { key });
    }
    #endregion
}
