/*
 * Looks up the difficulty panel's container, gold text, close button and four difficulty buttons
 * with their labels under the root, and assigns the panel to the middle canvas. DifficultyUI binds
 * its click handlers only after this lookup has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyUIBase : UIComAnimEye
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_Center;
    public Text Txt_GoldNum;
    public UIButton Btn_Close;
    public UIButton Btn_Easy;
    public Text Txt_Easy_Text;
    public UIButton Btn_Normal;
    public Text Txt_Normal_Text;
    public UIButton Btn_Difficult;
    public Text Txt_Difficult_Text;
    public UIButton Btn_Crazy;
    public Text Txt_Crazy_Text;

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        // Every path here begins with Center, so renaming that node breaks all lookups: Find
        // returns null and the chained call throws.
        Gobj_Center = Tran_UIRoot.Find("Center").gameObject;
        Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();
        Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();
        Btn_Easy = Tran_UIRoot.Find("Center/Easy").GetComponent<UIButton>();
        // Each button's label is its child named Text.
        Txt_Easy_Text = Tran_UIRoot.Find("Center/Easy/Text").GetComponent<Text>();
        Btn_Normal = Tran_UIRoot.Find("Center/Normal").GetComponent<UIButton>();
        Txt_Normal_Text = Tran_UIRoot.Find("Center/Normal/Text").GetComponent<Text>();
        Btn_Difficult = Tran_UIRoot.Find("Center/Difficult").GetComponent<UIButton>();
        Txt_Difficult_Text = Tran_UIRoot.Find("Center/Difficult/Text").GetComponent<Text>();
        Btn_Crazy = Tran_UIRoot.Find("Center/Crazy").GetComponent<UIButton>();
        Txt_Crazy_Text = Tran_UIRoot.Find("Center/Crazy/Text").GetComponent<Text>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
