/*
 * Looks up a panel's coin count text, close button, title, size markers and scroll view with its
 * content list by fixed paths under the root, and assigns the panel to the middle canvas. Derived
 * classes can use these fields once base initialization returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementUIBase : UIComAnimEye
{
    public Transform Tran_UIRoot;
    public Text Txt_GoldNum;
    public UIButton Btn_Close;
    public Text Txt_lineTitle;
    public GameObject Gobj_adsize;
    public GameObject Gobj_topleft;
    public GameObject Gobj_bottomright;
    public GameObject Gobj_ScrollView;
    public GameObject Gobj_Content;
    public UIDynamic UIDynamic_Content;


    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        // The root is stored first because every lookup below is relative to it.
        Tran_UIRoot = uiRoot;
        // If a child is renamed or moved, Find returns null and the chained GetComponent throws,
        // so these paths must match the prefab.
        Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();
        Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();
        Txt_lineTitle = Tran_UIRoot.Find("Center/lineTitle/lineTitle").GetComponent<Text>();
        Gobj_adsize = Tran_UIRoot.Find("Center/adsize").gameObject;
        Gobj_topleft = Tran_UIRoot.Find("Center/adsize/topleft").gameObject;
        Gobj_bottomright = Tran_UIRoot.Find("Center/adsize/bottomright").gameObject;
        Gobj_ScrollView = Tran_UIRoot.Find("Center/ScrollView").gameObject;
        Gobj_Content = Tran_UIRoot.Find("Center/ScrollView/Viewport/Content").gameObject;
        // This is the same node as Gobj_Content, looked up again for its UIDynamic component.
        UIDynamic_Content = Tran_UIRoot.Find("Center/ScrollView/Viewport/Content").GetComponent<UIDynamic>();
    }

    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
