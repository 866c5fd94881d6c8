/*
 * Binds the shop panel's widgets by path: the gold text and close button under "BG", three
 * category toggles under "BG/ToggleGroup", and one content object per category under "Center". The
 * gold object also holds the no-ad block with its tip and progress slider, and the scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 该类由工具生成，不允许手动修改！！
/// </summary>
public class ShopUIBase : UIComAnimEye
{
    public Transform Tran_UIRoot;
    public Text Txt_GoldNum;
    public UIButton Btn_Close;
    public Toggle Tog_Coin;
    public Toggle Tog_Ball;
    public Toggle Tog_Field;
    public GameObject Gobj_FieldObj;
    public GameObject Gobj_BallObj;
    public GameObject Gobj_GoldObj;
    public GameObject Gobj_GoldNoAd;
    public Text Txt_NoAdTip;
    public Slider Sld_NoAdPro;
    public GameObject Gobj_ScrollView;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        Txt_GoldNum = Tran_UIRoot.Find("BG/Coin/GoldNum").GetComponent<Text>();
        Btn_Close = Tran_UIRoot.Find("BG/Close").GetComponent<UIButton>();
        Tog_Coin = Tran_UIRoot.Find("BG/ToggleGroup/Coin").GetComponent<Toggle>();
        Tog_Ball = Tran_UIRoot.Find("BG/ToggleGroup/Ball").GetComponent<Toggle>();
        Tog_Field = Tran_UIRoot.Find("BG/ToggleGroup/Field").GetComponent<Toggle>();
        Gobj_FieldObj = Tran_UIRoot.Find("Center/FieldObj").gameObject;
        Gobj_BallObj = Tran_UIRoot.Find("Center/BallObj").gameObject;
        Gobj_GoldObj = Tran_UIRoot.Find("Center/GoldObj").gameObject;
        // GoldNoAd and ScrollView are siblings under GoldObj, so a subclass can hide one and
        // resize the other.
        Gobj_GoldNoAd = Tran_UIRoot.Find("Center/GoldObj/GoldNoAd").gameObject;
        Txt_NoAdTip = Tran_UIRoot.Find("Center/GoldObj/GoldNoAd/NoAdTip").GetComponent<Text>();
        Sld_NoAdPro = Tran_UIRoot.Find("Center/GoldObj/GoldNoAd/NoAdPro").GetComponent<Slider>();
        Gobj_ScrollView = Tran_UIRoot.Find("Center/GoldObj/ScrollView").gameObject;
    }

    /// <summary>
    /// Shown on the Middle canvas.
    /// </summary>
    public override EUICanvas GetUICanvas() { return EUICanvas.Middle; }

}
