/*
 * Finds the code-entry panel's background close button, its confirm and close buttons and its
 * input field under the root, and assigns the panel to the middle canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDKeyUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public UIButton Btn_btn_BGClose;
    public UIButton Btn_btn_sure;
    public UIButton Btn_btn_close;
    public Image Img_InputField;
    public InputField Ipt_InputField;


    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        // btn_BGClose sits directly under the root, while the other two buttons sit under
        // Root/BG0.
        Btn_btn_BGClose = Tran_UIRoot.Find("btn_BGClose").GetComponent<UIButton>();
        Btn_btn_sure = Tran_UIRoot.Find("Root/BG0/btn_sure").GetComponent<UIButton>();
        Btn_btn_close = Tran_UIRoot.Find("Root/BG0/btn_close").GetComponent<UIButton>();
        // The same InputField node supplies both its Image and its InputField component.
        Img_InputField = Tran_UIRoot.Find("Root/InputField").GetComponent<Image>();
        Ipt_InputField = Tran_UIRoot.Find("Root/InputField").GetComponent<InputField>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
