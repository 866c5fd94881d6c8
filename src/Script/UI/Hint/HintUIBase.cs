/*
 * Binds the hint UI's widgets from fixed child paths under the UI root and places the UI on the
 * top canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintUIBase : UIBase {
    public Transform Tran_UIRoot;
    public GameObject Gobj_Content;
    public GameObject Gobj_HintItem;

    public Image Img_BG;
    public Text Txt_info;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        Gobj_Content = Tran_UIRoot.Find("BG/Content").gameObject;
        // The item template sits inside Content itself. HintUI instantiates its copies into the
        // same container.
        Gobj_HintItem = Tran_UIRoot.Find("BG/Content/HintItem").gameObject;

        // These two references point at the template's own background and text, not at any shown
        // hint.
        Img_BG = Tran_UIRoot.Find("BG/Content/HintItem/BG").GetComponent<Image>();
        Txt_info = Tran_UIRoot.Find("BG/Content/HintItem/info").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Top;
    }

}
