/*
 * Looks up a background image, two buttons and a title text by child name when the UI initializes,
 * and places the UI on the bottom canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUIBase: UIBase
{
    public Transform Tran_UIRoot;

    #region UI_Component

    public Image Img_BG;

    public UIButton Btn_Click1;

    public UIButton Btn_Click2;

    public Text Txt_Title;

    #endregion

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // Stored before binding because every lookup below searches children of this root; a
        // missing child name makes Find return null, so the GetComponent call after it throws.
        Tran_UIRoot = uiRoot;

        // UI Component Binding
        Img_BG = Tran_UIRoot.Find("BG").GetComponent<Image>();
        Btn_Click1 = Tran_UIRoot.Find("Click1").GetComponent<UIButton>();
        Btn_Click2 = Tran_UIRoot.Find("Click2").GetComponent<UIButton>();
        Txt_Title = Tran_UIRoot.Find("Title").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Bottom;
    }
}
