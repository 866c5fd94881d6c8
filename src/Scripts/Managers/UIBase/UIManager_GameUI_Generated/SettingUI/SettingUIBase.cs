/*
 * Looks up the settings panel's child widgets under a given root by fixed hierarchy paths. It
 * keeps them in public fields, so other partial code for the class can wire them up once
 * OnInitialize has run. Every path starts at "Center", and nested items such as the cdkey button
 * and the AboutUs contact entries are reached through their parent objects. GetUICanvas puts the
 * panel on the Middle canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 该类由工具生成，不允许手动修改！！
/// </summary>
public partial class SettingUIBase : UIComAnimEye
{
    /// <summary>
    /// Root passed to OnInitialize; every other field is found relative to it and stays null until
    /// then.
    /// </summary>
    public Transform Tran_UIRoot;
    public Text Txt_GoldNum;
    public UIButton Btn_Close;
    public Text Txt_Title;
    public UIButton Btn_Volume;
    public UIButton Btn_Effect;
    public Image Img_VolumeTag;
    public Image Img_EffectTag;
    public Text Txt_Version;
    /// <summary>
    /// Gobj_ fields hold whole GameObjects, so a container such as this item or AboutUs can be
    /// shown or hidden as one unit while its button and label are held separately.
    /// </summary>
    public GameObject Gobj_item_cdkey;
    public UIButton Btn_btn_cdkey;
    public Text Txt_btn_cdkey_text_cdkey;
    public GameObject Gobj_AboutUs;
    public GameObject Gobj_item_qq;
    public UIButton Btn_btn_qq;
    public Text Txt_btn_qq_text_qq;
    public GameObject Gobj_item_email;
    public UIButton Btn_btn_email;
    public Text Txt_btn_email_text_email;
    public GameObject Gobj_item_phone;
    public UIButton Btn_btn_phone;
    public Text Txt_btn_phone_text_phone;

    protected override void OnInitialize(Transform uiRoot)
    {
        // Base setup runs before any lookup.
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        // Transform.Find follows the slash-separated path from the root only and does not search
        // recursively. If a node is renamed or moved, Find returns null and the chained call
        // throws. A node that exists but lacks the component leaves the field null.
        Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();
        Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();
        Txt_Title = Tran_UIRoot.Find("Center/Title").GetComponent<Text>();
        Btn_Volume = Tran_UIRoot.Find("Center/Volume").GetComponent<UIButton>();
        Btn_Effect = Tran_UIRoot.Find("Center/Effect").GetComponent<UIButton>();
        Img_VolumeTag = Tran_UIRoot.Find("Center/VolumeTag").GetComponent<Image>();
        Img_EffectTag = Tran_UIRoot.Find("Center/EffectTag").GetComponent<Image>();
        Txt_Version = Tran_UIRoot.Find("Center/Version").GetComponent<Text>();
        Gobj_item_cdkey = Tran_UIRoot.Find("Center/item_cdkey").gameObject;
        Btn_btn_cdkey = Tran_UIRoot.Find("Center/item_cdkey/btn_cdkey").GetComponent<UIButton>();
        Txt_btn_cdkey_text_cdkey = Tran_UIRoot.Find("Center/item_cdkey/btn_cdkey/text_cdkey").GetComponent<Text>();
        Gobj_AboutUs = Tran_UIRoot.Find("Center/AboutUs").gameObject;
        Gobj_item_qq = Tran_UIRoot.Find("Center/AboutUs/grid/item_qq").gameObject;
        Btn_btn_qq = Tran_UIRoot.Find("Center/AboutUs/grid/item_qq/btn_qq").GetComponent<UIButton>();
        Txt_btn_qq_text_qq = Tran_UIRoot.Find("Center/AboutUs/grid/item_qq/btn_qq/text_qq").GetComponent<Text>();
        Gobj_item_email = Tran_UIRoot.Find("Center/AboutUs/grid/item_email").gameObject;
        Btn_btn_email = Tran_UIRoot.Find("Center/AboutUs/grid/item_email/btn_email").GetComponent<UIButton>();
        Txt_btn_email_text_email = Tran_UIRoot.Find("Center/AboutUs/grid/item_email/btn_email/text_email").GetComponent<Text>();
        Gobj_item_phone = Tran_UIRoot.Find("Center/AboutUs/grid/item_phone").gameObject;
        Btn_btn_phone = Tran_UIRoot.Find("Center/AboutUs/grid/item_phone/btn_phone").GetComponent<UIButton>();
        Txt_btn_phone_text_phone = Tran_UIRoot.Find("Center/AboutUs/grid/item_phone/btn_phone/text_phone").GetComponent<Text>();
    }

    /// <summary>
    /// Same Middle layer as the shop panel.
    /// </summary>
    public override EUICanvas GetUICanvas() { return EUICanvas.Middle; }

}
