/*
 * Binds the share dialog's confirm and later buttons and its two text fields under "Root". It
 * places the dialog on the Top canvas rather than the Middle one used by the settings and shop
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 该类由工具生成，不允许手动修改！！
/// </summary>
public class ShareUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public UIButton Btn_Confirm;
    public UIButton Btn_Later;
    public Text Txt_Info_Tip1;
    public Text Txt_Text_GoldNum;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        Btn_Confirm = Tran_UIRoot.Find("Root/BG0/Confirm").GetComponent<UIButton>();
        Btn_Later = Tran_UIRoot.Find("Root/BG0/Later").GetComponent<UIButton>();
        Txt_Info_Tip1 = Tran_UIRoot.Find("Root/Info_Tip1").GetComponent<Text>();
        Txt_Text_GoldNum = Tran_UIRoot.Find("Root/Img_Gold/Text_GoldNum").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas() { return EUICanvas.Top; }

}
