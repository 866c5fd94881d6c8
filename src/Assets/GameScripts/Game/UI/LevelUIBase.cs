/*
 * Resolves the level list screen's widgets from fixed child paths under the root, and places the
 * screen on the middle canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUIBase : UIComAnimEye
{
    public Transform Tran_UIRoot;	
	public GameObject Gobj_Center;	
	public Text Txt_GoldNum;	
	public UIButton Btn_Close;	
	public GameObject Gobj_Content;	
	public UIDynamic UIDynamic_Content;	

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        
		Tran_UIRoot = uiRoot;	
		Gobj_Center = Tran_UIRoot.Find("Center").gameObject;	
		Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();	
		Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();	
		// Both content fields read the same node: one keeps its GameObject and the other its
		// UIDynamic scroller, which LevelUI fills and scrolls.
		Gobj_Content = Tran_UIRoot.Find("Center/Scroll View/Viewport/Content").gameObject;	
		UIDynamic_Content = Tran_UIRoot.Find("Center/Scroll View/Viewport/Content").GetComponent<UIDynamic>();	
				
    }

    public override EUICanvas GetUICanvas()
    {
       	return EUICanvas.Middle; 
    }
}
