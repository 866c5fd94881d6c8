/*
 * Drives the shop panel: a caller opens it with an EShopType, which turns on the matching toggle.
 * Each toggle's handler lazily builds its page object over the matching content object and calls
 * Init. Pages are kept across shows, and on close the ball and field pages are uninitialised. Gold
 * and spending notifications refresh the gold text and the no-ad progress. The no-ad progress also
 * decides whether the no-ad block shows and how tall the scroll view is.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShopUI : ShopUIBase
{
    /// <summary>
    /// Key this panel passes to UIManager.CloseGameUI to close itself.
    /// </summary>
    public const string NAME = "ShopUI";
    /// <summary>
    /// Overwritten from the first OnShow parameter on every show.
    /// </summary>
    public EShopType ShopType = EShopType.Ball;

    public ShopUI_BallPage BallPage = null;
    public ShopUI_FieldPage2 FieldPage = null;
    public ShopUI_GoldPage GoldPage = null;

    private RectTransform Rtrans_ScrollView;

    private void BindingBtnEvent()
    {
        this.Btn_Close.onClick.AddListener(BtnEvnt_Close);
    }

    private void BtnEvnt_Close()
    {
        // Closes the panel first, then broadcasts CloseShop.
        UIManager.Instance.CloseGameUI(NAME);
        MessageCenter.Instance.SendNotification((uint)MessageID.CloseShop);
    }
    private void TogEvnt_Ball(bool state)
    {
        // Toggle listeners also fire with false when a toggle is switched off; those calls return
        // here, so only the toggle turned on builds or refreshes its page.
        if (state == false)
        {
            return;
        }

        // The page is built once on first selection and reused; Init runs on every selection.
        if (BallPage == null)
        {
            BallPage = new ShopUI_BallPage(Gobj_BallObj);
        }
        BallPage.Init();
    }
    private void TogEvnt_Coin(bool state)
    {
        if (state == false)
        {
            return;
        }

        if (GoldPage == null)
        {
            GoldPage = new ShopUI_GoldPage(this.Gobj_GoldObj);
        }
        GoldPage.Init();
    }
    private void TogEvnt_Field(bool state)
    {
        if (state == false)
        {
            return;
        }

        if (FieldPage == null)
        {
            FieldPage = new ShopUI_FieldPage2(Gobj_FieldObj);
        }
        FieldPage.Init();
    }

    /// <summary>
    /// Lists the message IDs that NotificationHandle switches on.
    /// </summary>
    public override List<uint> NotificationRegister()
    {
        List<uint> msgIDs = new List<uint>();
        msgIDs.Add((uint)MessageID.UpdateGold);
        msgIDs.Add((uint)MessageID.UpdateShopRMBConsume);
        return msgIDs;
    }

    public override void NotificationHandle(uint msgID, params object[] content)
    {
        switch (msgID)
        {
            case (uint)MessageID.UpdateGold:
                {
                    Txt_GoldNum.text = PlayerData.Instance.Gold.ToString();
                }
                break;
            case (uint)MessageID.UpdateShopRMBConsume:
                {
                    UpdateNoAdProgress();
                }
                break;
        }
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();

        // Cached because UpdateNoAdProgress resizes it, so OnInitialize must run before OnShow or
        // any notification.
        this.Rtrans_ScrollView = this.Gobj_ScrollView.transform as RectTransform;

        this.Tog_Ball.onValueChanged.AddListener(TogEvnt_Ball);
        this.Tog_Coin.onValueChanged.AddListener(TogEvnt_Coin);
        this.Tog_Field.onValueChanged.AddListener(TogEvnt_Field);

        // The tip text is filled once, with PurchaserManager.NOAD_MONETARY as the spending
        // threshold.
        this.Txt_NoAdTip.text = string.Format("累计消费{0}元\n永久去除被动广告",PurchaserManager.NOAD_MONETARY);
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);
        this.Txt_GoldNum.text = PlayerData.Instance.Gold.ToString();
        // paras[0] must be an EShopType; an empty paras array throws before any page is shown.
        this.ShopType = (EShopType)paras[0];
        ShowShopByType();

        // Recomputed on every open, so the no-ad block and scroll height follow the current
        // spending.
        UpdateNoAdProgress();
    }

    protected override void OnClose()
    {
        base.OnClose();
        if (BallPage != null)
        {
            BallPage.Uninit();
        }
        if (FieldPage != null)
        {
            FieldPage.Uninit();
        }
    }

    void ShowShopByType()
    {
        // A Unity Toggle raises onValueChanged only when isOn changes. An already-on toggle
        // therefore gets its handler called directly; otherwise setting isOn fires the handler. A
        // value with no case leaves the pages untouched.
        switch (ShopType)
        {
            case EShopType.Gold:
                {
                    if (Tog_Coin.isOn)
                    {
                        TogEvnt_Coin(true);
                    }
                    else
                    {
                        Tog_Coin.isOn = true;
                    }
                }
                break;
            case EShopType.Ball:
                {
                    if (Tog_Ball.isOn)
                    {
                        TogEvnt_Ball(true);
                    }
                    else
                    {
                        Tog_Ball.isOn = true;
                    }
                }
                break;
            case EShopType.Field:
                {
                    if (Tog_Field.isOn)
                    {
                        TogEvnt_Field(true);
                    }
                    else
                    {
                        Tog_Field.isOn = true;
                    }
                }
                break;
        }
    }

    void UpdateNoAdProgress()
    {
        if (this.Sld_NoAdPro != null)
        {
            // The *1f keeps the division in floating point when both values are integers: 30 spent
            // of a 60 threshold gives 0.5, not 0. The Slider clamps to its range, so spending past
            // the threshold shows as full.
            this.Sld_NoAdPro.value = PurchaserManager.instance.GetAllMonetary()*1f/ PurchaserManager.NOAD_MONETARY;
        }

        //去除广告
        bool showNoAdTip = InlandSdkTools.instance.ShowAdTip() && InlandSdkTools.instance.ShowState("removead") && !GameADManager.instance.NoAds();
        // The no-ad block shows only when ShowAdTip and ShowState("removead") are true and NoAds
        // is false.
        this.Gobj_GoldNoAd.SetActive(showNoAdTip);
        if (showNoAdTip)
        {
            // Only the height changes: 510 while the block is shown, 662 otherwise. The width is
            // kept.
            this.Rtrans_ScrollView.sizeDelta = new Vector2(this.Rtrans_ScrollView.sizeDelta.x, 510);
        }
        else
        {
            this.Rtrans_ScrollView.sizeDelta = new Vector2(this.Rtrans_ScrollView.sizeDelta.x, 662);
        }
    }
}
