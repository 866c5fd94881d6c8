/*
 * Binds the next-day gift widgets, all of which sit under the Root child, and places the panel on
 * the Top canvas.
 */
using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public class NextDayGiftUIBase:UIBase
{
	public Transform Tran_UIRoot;
	public GameObject Gobj_Root;
	public Text Txt_Text_GoldNum;
	public Text Txt_Tip;
	public UIButton Btn_Get;
	public UIButton Btn_Quit;

	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		// Root is kept as a GameObject, while the text and button fields under Root/BG0 are kept
		// as components.
		Gobj_Root = Tran_UIRoot.Find("Root").gameObject;
		Txt_Text_GoldNum = Tran_UIRoot.Find("Root/BG0/Img_Gold/Text_GoldNum").GetComponent<Text>();
		Txt_Tip = Tran_UIRoot.Find("Root/BG0/Tip").GetComponent<Text>();
		Btn_Get = Tran_UIRoot.Find("Root/BG0/Get").GetComponent<UIButton>();
		Btn_Quit = Tran_UIRoot.Find("Root/BG0/Quit").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Top;
	}
}
