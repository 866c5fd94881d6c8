/*
 * Finds the two result layouts under the root. Single holds a title with restart and quit buttons.
 * Multi holds a continue button and two tips, each an image with a child text of the same name.
 * FightOverUI switches between the layouts, and the panel is assigned to the top canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightOverUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_Single;
    public Image Img_Title;
    public Text Txt_ResultTitle;
    public UIButton Btn_Restart;
    public UIButton Btn_Quit;
    public GameObject Gobj_Multi;
    public UIButton Btn_Continue;
    public Image Img_TipDown;
    public Text Txt_TipDown;
    public Image Img_TipUp;
    public Text Txt_TipUp;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        // Single and Multi are sibling nodes, and FightOverUI activates exactly one of them on
        // each show.
        Gobj_Single = Tran_UIRoot.Find("Single").gameObject;
        Img_Title = Tran_UIRoot.Find("Single/Title").GetComponent<Image>();
        Txt_ResultTitle = Tran_UIRoot.Find("Single/Title/ResultTitle").GetComponent<Text>();
        Btn_Restart = Tran_UIRoot.Find("Single/Restart").GetComponent<UIButton>();
        Btn_Quit = Tran_UIRoot.Find("Single/Quit").GetComponent<UIButton>();
        Gobj_Multi = Tran_UIRoot.Find("Multi").gameObject;
        Btn_Continue = Tran_UIRoot.Find("Multi/Continue").GetComponent<UIButton>();
        Img_TipDown = Tran_UIRoot.Find("Multi/TipDown").GetComponent<Image>();
        // The text child has its parent's name, so the path repeats TipDown; TipUp below follows
        // the same pattern.
        Txt_TipDown = Tran_UIRoot.Find("Multi/TipDown/TipDown").GetComponent<Text>();
        Img_TipUp = Tran_UIRoot.Find("Multi/TipUp").GetComponent<Image>();
        Txt_TipUp = Tran_UIRoot.Find("Multi/TipUp/TipUp").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas()
    {
        // This is the top canvas, unlike the middle or bottom canvases the other panels choose.
        return EUICanvas.Top;
    }
}
