/*
 * Runs the achievement panel: each time it is shown it sets the gold text, sorts the manager's
 * achievement list by completed state, writes a completed/total count and feeds the sorted list to
 * a dynamic scroll content. Half a second later it may show a native ad in a screen rectangle
 * measured between two marker objects, shrinking the scroll view while the ad is up. Closing
 * cancels that timer and hides the ad if one was shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AchievementUI : AchievementUIBase
{
    public const string NAME = "AchievementUI";
    public List<Achievement.AchievementInfo> AchieveList;

    // 是否已经显示原生广告
    private bool nativeState;

    RectTransform Rtrans_ScrollView;

    private void BindingBtnEvent()
    {
        Btn_Close.onClick.AddListener(BtnEvnt_Close);
    }

    private void BtnEvnt_Close()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
        Singleton<MessageCenter>.Instance.SendNotification(22u);
    }

    public override List<uint> NotificationRegister()
    {
        List<uint> list = new List<uint>();
        list.Add((uint)MessageID.UpdateGold);

        return list;
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        if (msgID == (uint)MessageID.UpdateGold)
        {
            Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();
        }
    }


    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();

        Rtrans_ScrollView = Gobj_ScrollView.transform as RectTransform;
    }


    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);

        Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();

        AchieveList = Singleton<AchieveManager>.Instance.AchieveList;
        // Sorts the manager's own list in place, because the field holds the same reference, so
        // the new order also stays in the manager.
        AchieveList.Sort(SortTool.AchievementInfo_ByCompletedState);

        Txt_lineTitle.text = Singleton<AchieveManager>.Instance.CompletedList.Count + "/" + AchieveList.Count;
        UIDynamic_Content.UpdateItem = UpdateAchievementItem;
        // Items are filled through UpdateAchievementItem, by their index in the sorted list.
        UIDynamic_Content.Init(AchieveList.Count);


        // Restores the full height on every show, since a previous ad may have left it at 552.
        Rtrans_ScrollView.sizeDelta = new Vector2(Rtrans_ScrollView.sizeDelta.x, 699);
        Gobj_adsize.SetActive(false);

        // OnClose removes this timer, so closing within the half second stops a late ad.
        Scheduler.Instance.AddTimer(0.5f, false, ShowNative);
    }

    protected override void OnClose()
    {
        base.OnClose();

        Scheduler.Instance.RemoveTimer(ShowNative);
        CloseNative();
    }


    private void UpdateAchievementItem(GameObject item, int index)
    {
        item.GetComponent<AchievementItem>().InitItem(this, AchieveList[index]);
    }


    private void ShowNative()
    {
        if (GameADManager.instance.NoAds())
        {
            return;
        }

        RectInt rect = GetRectSize();

        // The size goes to the SDK even when no ad is available afterwards.
        InlandSdkTools.instance.SetNativeAdSize(rect.width, rect.height);
        if (GameADManager.instance.IncludeAD)
        {
            if (InlandSdkTools.instance.HasNative(NativeAdType.achievement.ToString()))
            {
                InlandSdkTools.instance.ShowNativeAd(NativeAdType.achievement.ToString(), rect.x, rect.y, rect.width, rect.height);
                nativeState = true;

                // 因为广告有遮挡，变成上下滑动
                Rtrans_ScrollView.sizeDelta = new Vector2(Rtrans_ScrollView.sizeDelta.x, 552);
                Gobj_adsize.SetActive(true);
            }
        }
    }

    private void CloseNative()
    {
        if (nativeState)
        {
            InlandSdkTools.instance.HideNativeAd();
            InlandSdkTools.instance.HasNative(NativeAdType.achievement.ToString());
        }
    }

    public RectInt GetRectSize()
    {
        Vector2 view1 = Singleton<UIManager>.Instance.UICamera.WorldToScreenPoint(Gobj_topleft.transform.position);
        Vector2 view2 = Singleton<UIManager>.Instance.UICamera.WorldToScreenPoint(Gobj_bottomright.transform.position);
        Vector2 duishouxianWid = view2 - view1;
        int x = (int)(view1.x);
        // Screen points start at the bottom left, so y is flipped to count from the top: with a
        // screen height of 1920 and view1.y of 1500, y is 420.
        int y = Screen.height - (int)view1.y;
        // Absolute values keep the width and height positive whatever the order of the two
        // markers.
        return new RectInt(x, y, (int)Mathf.Abs(duishouxianWid.x), (int)Mathf.Abs(duishouxianWid.y));
    }
}
