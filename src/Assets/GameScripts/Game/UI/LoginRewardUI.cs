/*
 * Runs a two-week daily login reward: the window shows seven days, lets the player claim today's
 * entry once per calendar day, and records progress in PlayerPrefs. Progress is two values: the
 * last claimed reward ID (1001 to 1014, 0 before any claim) and the month*100+day of the last
 * claim. OnShow calls RefreshUI, which reads both values, picks the week, and passes the claimed
 * ID to InitItems. InitItems finds today's entry, sets the buttons through ShowBtn and fills each
 * LoginReward_RewardItem. The claim handlers store the new ID and date, grant the reward, and call
 * RefreshUI again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Fight;

/// <summary>
/// Wraps one reward slot's prefab children, which are found by fixed child names in the
/// constructor.
/// </summary>
public class LoginReward_RewardItem
{
    public Image Img_Icon;
    public Text Txt_Title;
    public GameObject Gobj_GetObj;
    public Text Txt_Desc;
    public Image Img_CurDay; // 当前天数

    public LoginRewardData Data;

    public LoginReward_RewardItem(GameObject go)
    {
        Transform tran = go.transform;

        Img_Icon = tran.Find("Icon").GetComponent<Image>();
        Txt_Title = tran.Find("Title").GetComponent<Text>();
        Gobj_GetObj = tran.Find("GetObj").gameObject;
        Txt_Desc = tran.Find("Desc").GetComponent<Text>();
        Img_CurDay = tran.Find("CurDay").GetComponent<Image>();
    }

    /// <summary>
    /// The icon and texts are rebuilt only when the slot gets a different reward ID. The day marker
    /// and claimed state are set on every call.
    /// </summary>
    public void InitItem(LoginRewardData data, uint gotID, bool isGotToday, uint todayRewardID)
    {
        if (Data == null || Data.ID != data.ID)
        {
            Data = data;

            Txt_Title.text = data.Title;
            Txt_Desc.text = data.Desc;

            if (data.mType == ELoginRewardType.BallSkin)
            {
                Img_Icon.enabled = false;

                BallSkin ballSkinData = Singleton<ConfigManager>.Instance.BallSkin.GetData(data.Param);

                GameObject go = Singleton<SkinManager>.Instance.GetBallSkinObjForUI(ballSkinData.SourceName);
                GameObject go2 = CommonFunction.InstantiateGameObject(go, Img_Icon.transform);
                // Ball skin rewards show an instantiated Spine object under the icon, looping its
                // "idle" animation, in place of a sprite.
                go2.GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "idle", true);
            }
            else
            {
                Img_Icon.enabled = true;

                Img_Icon.sprite = MonoSingleton<ResourceManager>.Instance.LoadSprite(data.Icon);
                Img_Icon.SetNativeSize();

                // 如果这次的内容是图片，要隐藏掉图标上的子物体
                if (Img_Icon.transform.childCount > 0)
                {
                    // Sprite rewards hide only the first child of the icon.
                    Img_Icon.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        // Example: with todayRewardID 1004 and gotID 1003, slot 1004 shows the marker and slots
        // 1001 to 1003 show as claimed. After 1004 is claimed, the marker is switched off again
        // below.
        Img_CurDay.enabled = data.ID == todayRewardID;

        // 比这个礼物小的或者今天领过（今天领过的话会传进来对应的ID，所以包含了上一行代码）
        if (data.ID <= gotID)
        {
            Gobj_GetObj.gameObject.SetActive(true);
            Img_CurDay.enabled = false;
        }
        else
        {
            Gobj_GetObj.gameObject.SetActive(false);
        }
    }
}

public class LoginRewardUI : LoginRewardUIBase
{
    public const string NAME = "LoginRewardUI";

    /// <summary>
    /// Flags from OnShow's parameters, passed on to every CommonFunction report together with
    /// curCanGet.
    /// </summary>
    bool isself;
    OpenPackageUIEnum openUI;

    LoginReward_RewardItem[] _rewardItems;

    List<LoginRewardData> _loginRewardList = new List<LoginRewardData>();
    LoginRewardData _todayData;
    /// <summary>
    /// Which week _loginRewardList holds (1 or 2; 0 before the first refresh), so the list is
    /// rebuilt only when the week changes.
    /// </summary>
    int _getListIndex;

    /// <summary>
    /// Set only by ShowBtn; the claim handlers grant nothing while it is false.
    /// </summary>
    bool curCanGet;

    const string Key_LastGotRewardDate = "Key_LastGotRewardDate";
    const string Key_LastGotRewardID = "Key_LastGotRewardID";
    const string Key_TodayHasShownLoginRewardUI = "Key_TodayHasShownLoginRewardUI";

    void BindingBtnEvent()
    {
		Btn_Close.onClick.AddListener(BtnEvnt_Close);
		Btn_Claim.onClick.AddListener(BtnEvnt_Claim);
		Btn_Double.onClick.AddListener(BtnEvnt_Double);
	}

    // 关闭
    void BtnEvnt_Close()
    {
        CommonFunction.SendClosePack(PackageTypeEnum.Sign, openUI, isself, curCanGet);
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
    }

    // 单倍领取
    void BtnEvnt_Claim()
    {
        // The receive report is sent before the curCanGet check, so clicks are reported even when
        // nothing can be claimed.
        CommonFunction.SendReceivePack(PackageTypeEnum.Sign, openUI, isself, curCanGet, false);

        if (!curCanGet)
        {
            return;
        }
        CommonFunction.SendReceiveSuccess(PackageTypeEnum.Sign, openUI, isself, curCanGet, false);

        MonoSingleton<GameAnalyticsManager>.Instance.LoginReward_Claim(_todayData.ID);

        ShowBtn(false, false);

        // The ID and date are stored before RefreshUI, which reads them back to mark today as
        // claimed.
        SetLastGotRewardID(_todayData.ID);
        SetLastGotRewardDate();

        if (_todayData.mType == ELoginRewardType.Gold)
        {
            // Param is the gold amount for Gold rewards and the skin ID for skin rewards.
            Singleton<PlayerData>.Instance.AddGold((int)_todayData.Param);
        }
        else if (_todayData.mType == ELoginRewardType.BallSkin)
        {
            Singleton<SkinManager>.Instance.UnlockBallSkin(_todayData.Param);
        }
        else if (_todayData.mType == ELoginRewardType.TableSkin)
        {
            Singleton<SkinManager>.Instance.UnlockTableSkin(_todayData.Param);
        }

        RefreshUI();
    }

    // 双倍领取
    void BtnEvnt_Double()
    {
        CommonFunction.SendReceivePack(PackageTypeEnum.Sign, openUI, isself, curCanGet, true);

        if (!curCanGet)
        {
            return;
        }

        // Doubling applies to gold only. InitItems shows this button only for gold entries.
        if (_todayData.mType != ELoginRewardType.Gold)
        {
            return;
        }

        MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.signin, EAdAnaState.clickbtn);
        MonoSingleton<GameAnalyticsManager>.Instance.LoginReward_ClickDouble(_todayData.ID);
        // The reward is granted inside the ad callback, and only when the callback string matches
        // the signin ad type. Example: Param 100 adds 200 gold.
        MonoSingleton<AdController>.Instance.ShowIncentivizedAd(true, delegate (string str)
        {
            if (str == AwardAdType.signin.ToString())
            {
                CommonFunction.SendReceiveSuccess(PackageTypeEnum.Sign, openUI, isself, curCanGet, true);
                MonoSingleton<GameAnalyticsManager>.Instance.LoginReward_Double(_todayData.ID);

                ShowBtn(false, false);

                SetLastGotRewardID(_todayData.ID);
                SetLastGotRewardDate();

                Singleton<PlayerData>.Instance.AddGold((int)_todayData.Param * 2);

                RefreshUI();
            }

        }, AwardAdType.signin);
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);

        BindingBtnEvent();

        _rewardItems = new LoginReward_RewardItem[]
        {
            new LoginReward_RewardItem(Gobj_RewardItem1),
            new LoginReward_RewardItem(Gobj_RewardItem2),
            new LoginReward_RewardItem(Gobj_RewardItem3),
            new LoginReward_RewardItem(Gobj_RewardItem4),
            new LoginReward_RewardItem(Gobj_RewardItem5),
            new LoginReward_RewardItem(Gobj_RewardItem6),
            new LoginReward_RewardItem(Gobj_RewardItem7),
        };
    }

    public override List<uint> NotificationRegister()
    {
        List<uint> notifys = new List<uint>();
        notifys.Add((uint)ENotifyDefine.RefreshWoodNum);
        return notifys;
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        if (msgID == (uint)ENotifyDefine.RefreshWoodNum)
        {
            Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();
        }
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);

        // paras[0] is the isself flag and paras[1] the open source. Both are cast directly.
        if (paras.Length > 0)
        {
            isself = (bool)paras[0];
            openUI = (OpenPackageUIEnum)paras[1];
        }

        Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();

        // When the current time differs from Main.GameTimeStamp by more than 18000, the method
        // returns before refreshing, logging the open or reporting the click.
        if (Mathf.Abs(CommonFunction.DateToTimeSecond(DateTime.Now) - Main.GameTimeStamp) > 18000)
        {
            return; 
        }

        RefreshUI();

        MonoSingleton<GameAnalyticsManager>.Instance.LoginReward_Open();

        if (!isself)
        {
            CommonFunction.SendClickPack(PackageTypeEnum.Sign, openUI, curCanGet);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Example: gotID 1003 shows week one. gotID 1007 still shows week one on the day it was
    /// claimed, so the finished week stays visible that day, and shows week two from the next day.
    /// The loops take config entries 0 to 6 or 7 to 13, which assumes the list holds at least 14
    /// entries in ID order.
    /// </summary>
    void RefreshUI()
    {
        // 获取已经领取到的礼物ID
        uint gotID = GetLastGotRewardID();

        // 现在的时间是否领取过了（1014为第二周最后一天，领完后不再可领）
        bool isGotToday = IsGotToday() || gotID >= 1014;

        // 初始化礼物item
        List<LoginRewardData> lrdList = Singleton<ConfigManager>.Instance.LoginRewardData.GetDataList();

        if (gotID < 1007 || (gotID == 1007 && isGotToday)) // 1007为第一周结束日期
        {
            if (_getListIndex != 1)
            {
                _loginRewardList.Clear();

                for (int i = 0; i < 7; i++) // 1001——1007
                {
                    _loginRewardList.Add(lrdList[i]);
                }

                _getListIndex = 1;
            }
        }
        else
        {
            if (_getListIndex != 2)
            {
                _loginRewardList.Clear();

                for (int i = 7; i < 14; i++) // 1008——1014
                {
                    _loginRewardList.Add(lrdList[i]);
                }

                _getListIndex = 2;
            }
        }

        InitItems(gotID, isGotToday);
    }

    // 初始化每个item
    void InitItems(uint gotID, bool isGotToday)
    {
        // 当日已领取的刷新UI
        if (isGotToday)
        {
            ShowBtn(false, false);

            for (int i = 0; i < _loginRewardList.Count; i++)
            {
                if (_loginRewardList[i].ID == gotID)
                {
                    _todayData = _loginRewardList[i];
                    break;
                }
            }
        }
        else
        {
            // 当日未领取的刷新ui
            for (int i = 0; i < _loginRewardList.Count; i++)
            {
                if (_loginRewardList[i].ID > gotID)
                {
                    _todayData = _loginRewardList[i];
                    break;
                }
            }
        }

        if (_todayData == null)
        {
            Debug.LogError("Error: todayLoginRewardData is null");
            return;
        }

        if (!isGotToday)
        {
            ShowBtn(true, _todayData.mType == ELoginRewardType.Gold);
        }

        Txt_lineTitle.text = _todayData.Title;

        // 下面开始刷新ITEM
        for (int i = 0; i < _rewardItems.Length; i++)
        {
            // Indexes the list by slot, so the list must hold at least as many entries as there
            // are slots (seven).
            _rewardItems[i].InitItem(_loginRewardList[i], gotID, isGotToday, _todayData.ID);
        }
    }

    // 按钮是否可领取
    void ShowBtn(bool canGet, bool canDouble)
    {
        // This flag is what the claim handlers check, so calling ShowBtn(false, false) after a
        // claim blocks a second claim until the next refresh.
        curCanGet = canGet;

        Btn_Double.gameObject.SetActive(canDouble);

        // The ad controller's forced-close setting overrides canDouble. The analytics "showbtn"
        // event fires only when the button really ends up visible.
        if (MonoSingleton<AdController>.Instance.ForceCloseAwardADItems())
        {
            Btn_Double.gameObject.SetActive(false);
        }

        Txt_GotTip.enabled = !canGet;

        if (Btn_Double.gameObject.activeSelf)
        {
            MonoSingleton<GameAnalyticsManager>.Instance.Ad_Incentivized(AwardAdType.signin, EAdAnaState.showbtn);
        }
    }

    public static bool NeedShowLoginRewardBtn()
    {
        // True until ID 1007, the last day of week one, has been recorded.
        return GetLastGotRewardID() < 1007;
    }

    /// <summary>
    /// 首次登陆的界面
    /// </summary>
    public static void ShowFirstLoginRewardUI()
    {
        if (!MonoSingleton<AdController>.Instance.IsIncentivizedAdReady(AwardAdType.signin))
        {
            return;
        }

        // Because of short-circuiting, TodayHasShownLoginRewardUI, which records today as shown,
        // runs only when the first week is unfinished.
        if (NeedShowLoginRewardBtn() && (!TodayHasShownLoginRewardUI()))
        {
            Singleton<UIManager>.Instance.ShowGameUI(NAME, false, OpenPackageUIEnum.Home);
        }
    }

    public bool IsGotToday()
    {
        // Never true before the first claim: the default 1000 would be month 10, day 0, which no
        // real date gives.
        return GetLastGotRewardDate() == GetDateInt(DateTime.Now);
    }

    /// <summary>
    /// Example: 5 March gives 3 * 100 + 5 = 305. The year is not included.
    /// </summary>
    public static int GetDateInt(DateTime date)
    {
        return (date.Month) * 100 + date.Day;
    }

    int GetLastGotRewardDate()
    {
        return PlayerPrefs.GetInt(Key_LastGotRewardDate, 1000);
    }

    void SetLastGotRewardDate()
    {
        int date = GetDateInt(DateTime.Now);

        PlayerPrefs.SetInt(Key_LastGotRewardDate, date);
    }

    public static uint GetLastGotRewardID()
    {
        return (uint)PlayerPrefs.GetInt(Key_LastGotRewardID, 0);
    }

    /// <summary>
    /// The ID is stored as an int. From 1007 on, a notification is sent to update the activity
    /// button.
    /// </summary>
    public void SetLastGotRewardID(uint id)
    {
        PlayerPrefs.SetInt(Key_LastGotRewardID, (int)id);

        if (id >= 1007)
        {
            //有子红点显示
            Singleton<MessageCenter>.Instance.SendNotification((uint)ENotifyDefine.UpdataActivityButton);
        }
    }

    /// <summary>
    /// Checking has a side effect: the first call on a new date stores that date and returns false,
    /// and later calls that day return true.
    /// </summary>
    public static bool TodayHasShownLoginRewardUI()
    {
        int lastShownDate = PlayerPrefs.GetInt(Key_TodayHasShownLoginRewardUI, 0);
        int date = GetDateInt(DateTime.Now);

        if (lastShownDate != date)
        {
            PlayerPrefs.SetInt(Key_TodayHasShownLoginRewardUI, date);
            return false;
        }

        return true;
    }
}
