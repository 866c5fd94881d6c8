/*
 * Shows the next-day gift popup with a countdown until the gift can be claimed. OnShow reads the
 * last claim time from PlayerData and sets needSeconds to zero if that was not today, otherwise to
 * the seconds left until midnight, starting a repeating timer that counts it down; OnClose removes
 * that timer. The claim button only reports an attempt while needSeconds is above zero, and claims
 * the gift and adds gold once it reaches zero.
 */
using System;
using UnityEngine;


public class NextDayGiftUI : NextDayGiftUIBase
{
    public const string NAME = "NextDayGiftUI";
    /// <summary>
    /// Seconds left until the gift opens; 0 means claimable now, and every analytics pack receives
    /// needSeconds == 0 as its flag.
    /// </summary>
    private double needSeconds = 0;
    private bool isself;
    private OpenPackageUIEnum openUI;
    private void BindingBtnEvent()
    {
        Btn_Get.onClick.AddListener(this.BtnEvnt_Get);
        Btn_Quit.onClick.AddListener(this.BtnEvnt_Quit);
    }

    private void BtnEvnt_Get()
    {
        CommonFunction.SendReceivePack(PackageTypeEnum.NextDay,openUI, isself, needSeconds == 0);
        if (needSeconds > 0)
        {
            return;
        }
        CommonFunction.SendReceiveSuccess(PackageTypeEnum.NextDay,openUI, isself, needSeconds == 0);
        PlayerData.Instance.GetNextDayGift();
        PlayerData.Instance.AddGold(GlobalConst.NEXTDAY_GOLD);
        UIManager.Instance.CloseGameUI(NAME);
    }

    private void BtnEvnt_Quit()
    {
        CommonFunction.SendClosePack(PackageTypeEnum.NextDay,openUI, isself, needSeconds == 0);
        if (PlayerData.Instance.HasNextDayGift())
        {
            HintManager.Instance.ShowHint("明天记得来领取礼包哦");
        }
        UIManager.Instance.CloseGameUI(NAME);
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
        Txt_Text_GoldNum.text = "×" + GlobalConst.NEXTDAY_GOLD;
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        // Without parameters, isself and openUI keep the values from the previous show.
        if (paras.Length > 0)
        {
            isself = (bool) paras[0];
            openUI = (OpenPackageUIEnum) paras[1];

        }
        //得到领取时间
        var sTime = PlayerData.Instance.GetNextDayGiftTime();
        if (sTime.Date!=DateTime.Now.Date)
        {
            needSeconds = 0;
        }
        else
        {
            //得到下一个明日并集
            var nextday = (new DateTime(sTime.Year, sTime.Month, sTime.Day,0,0,0)).TimeOfDay + new TimeSpan(1, 0, 0, 0);
            //与当前时间比较
            var result = nextday - DateTime.Now.TimeOfDay;
            needSeconds = result.TotalSeconds;
            Scheduler.Instance.AddTimer(1, true, UpdateTime);
        }
        UpdateDes();
        if (isself==false)
        {
            CommonFunction.SendClickPack(PackageTypeEnum.NextDay, openUI, needSeconds == 0);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        Scheduler.Instance.RemoveTimer(UpdateTime);
    }

    /// <summary>
    /// Each tick of the repeating timer subtracts one; the timer removes itself once the count
    /// reaches zero, and the text then switches to the claim prompt.
    /// </summary>
    private void UpdateTime()
    {
        needSeconds--;
        UpdateDes();
        if (needSeconds<=0)
        {
            Scheduler.Instance.RemoveTimer(UpdateTime);
        }
    }

    private void UpdateDes()
    {
        if (needSeconds<=0)
        {
            Txt_Tip.text = "点击领取获得以上奖励";
        }
        else
        {
            // For 30600 seconds: minute = 510, hour = 8, minute = 30, second = 0, shown as
            // 08:30:00.
            int minute = (int)(needSeconds / 60);
            int hour = minute / 60;
            minute = minute % 60;
            int second = (int)(needSeconds % 60);
            Txt_Tip.text = string.Format("还有{0:D2}:{1:D2}:{2:D2}可领取奖励",hour,minute,second);
        }
    }
}
