/*
 * Drives one gold pack row in the shop: ShopUI_GoldPage hands it a StoreGoldData record through
 * InitItem, which wires the child widgets on first use and shows icon, amount and price. Pressing
 * Buy is refused with a hint unless a store product was found and the pay_estimate switch is on;
 * otherwise the purchase goes to PurchaserManager with BuyBack as its completion. BuyBack grants
 * the gold, doubled while the product's double state holds, and refreshes the double badge.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class ShopUI_GoldItem : MonoBehaviour {
    public GameObject Gobj_GoldItem;
    public Image Img_Icon;
    public Text Txt_GoldCount;
    public UIButton Btn_Buy;
    public Text Txt_Buy_Price;
    public Text Txt_GetMoreTip;
    public GameObject obj_DoubleIcon;

    /// <summary>
    /// InitItem can be called many times on the same row, so this flag keeps the Find lookups and
    /// the listener from being added twice.
    /// </summary>
    private bool _init;
    /// <summary>
    /// Set only when the store returned a product for the current data's ProductId; otherwise the
    /// price label shows fallback text.
    /// </summary>
    private bool _canBuy;
    private StoreGoldData _data;

    public void Init()
    {
        var trans = base.gameObject.transform;
        Gobj_GoldItem = trans.gameObject;
        Img_Icon = trans.Find("Icon").GetComponent<Image>();
        Txt_GoldCount = trans.Find("GoldCount").GetComponent<Text>();
        Btn_Buy = trans.Find("Buy").GetComponent<UIButton>();
        Txt_Buy_Price = trans.Find("Buy/Price").GetComponent<Text>();
        Txt_GetMoreTip = trans.Find("GetMoreBG/GetMoreTip").GetComponent<Text>();
        obj_DoubleIcon = trans.Find("Buy/Double").gameObject;

        Btn_Buy.onClick.AddListener(BtnEvnt_Buy);
    }

    void BtnEvnt_Buy()
    {
        if (!_canBuy ||  !PayState())
        {
            Singleton<HintManager>.Instance.ShowHint("该计费点暂不可用");
            return;
        }
        MonoSingleton<GameAnalyticsManager>.Instance.PurchaseGoldClick(_data.ID);
        PurchaserManager.instance.BuyProductID(_data.ProductId, BuyBack);
    }

    public void InitItem(ShopUI_GoldPage page, StoreGoldData data)
    {
        if (!_init)
        {
            Init();
            _init = true;
        }
        _data = data;
        Img_Icon.sprite = MonoSingleton<ResourceManager>.Instance.LoadSprite(data.Icon);
        Img_Icon.SetNativeSize();
        Txt_GoldCount.text = data.GoldNum.ToString();
        UpdateDoubleState();

        Product product = PurchaserManager.instance.GetProductsByID(data.ProductId);
        if (product != null)
        {
            Txt_Buy_Price.text = "￥" + product.price;
            _canBuy = true;
        }
        else
        {
            Txt_Buy_Price.text = CommonString.GetStringByID(6);
            _canBuy = false;
        }
    }

    void BuyBack(Product product)
    {
        if (_data != null)
        {
            // Example: GoldNum 100 with the double state set grants 200 and calls SetDoubleState
            // first; without it the grant is 100.
            int multi = Singleton<PlayerData>.Instance.BuyDoubleState(product.productId) ? 2 : 1;
            if(multi > 1)
            {
                Singleton<PlayerData>.Instance.SetDoubleState(product.productId);
                UpdateDoubleState();
            }
            MonoSingleton<GameAnalyticsManager>.Instance.PurchaseGoldSucceed(_data.ID);
            Singleton<PlayerData>.Instance.AddGold(_data.GoldNum * multi);
        }
    }

    public void UpdateDoubleState()
    {
        // Reads _data, so it must follow InitItem assigning data; the badge needs both the double
        // state and payments enabled.
        obj_DoubleIcon.SetActive(Singleton<PlayerData>.Instance.BuyDoubleState(_data.ProductId) && PayState());
    }


    private bool PayState()
    {
        if (!InlandSdkTools.instance.ShowState("pay_estimate"))
        {
            return false;
        }
        return true;
    }
}
