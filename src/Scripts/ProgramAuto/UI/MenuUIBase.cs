/*
 * Fills the main menu's fields by looking up children of the UI root by hierarchy path and places
 * the menu on the Bottom canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;
//脚本工具生成的代码，不要手动修改
public class MenuUIBase:UIBase
{
	public Transform Tran_UIRoot;
	public Text Txt_GoldNum;
	public UIButton Btn_BuyGold;
	public UIButton Btn_Setting;
	public GameObject Gobj_Center;
	public UIButton Btn_Stage;
	public Text Txt_Stage_Text;
	public UIButton Btn_SinglePlay;
	public Text Txt_SinglePlay_Text;
	public UIButton Btn_MultiPlay;
	public Text Txt_MultiPlay_Text;
	public UIButton Btn_Shop;
	public Text Txt_Shop_Text;
	public UIButton Btn_Achievement;
	public UIButton Btn_Sign;
	public UIButton Btn_Rate;
	public UIButton Btn_NextDay;
	public UIButton Btn_Share;

	/// <summary>
	/// Each path is relative to uiRoot. If a child is renamed or moved, Find returns null and the
	/// chained GetComponent or gameObject access throws.
	/// </summary>
	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		// Stored first because every following lookup starts from it.
		Tran_UIRoot = uiRoot;
		Txt_GoldNum = Tran_UIRoot.Find("top_right/Coin/GoldNum").GetComponent<Text>();
		Btn_BuyGold = Tran_UIRoot.Find("top_right/Coin/BuyGold").GetComponent<UIButton>();
		Btn_Setting = Tran_UIRoot.Find("top_right/Setting").GetComponent<UIButton>();
		// Unlike the other fields, this keeps the GameObject itself, so the whole center block can
		// be shown or hidden.
		Gobj_Center = Tran_UIRoot.Find("Center").gameObject;
		Btn_Stage = Tran_UIRoot.Find("Center/Stage").GetComponent<UIButton>();
		Txt_Stage_Text = Tran_UIRoot.Find("Center/Stage/Text").GetComponent<Text>();
		Btn_SinglePlay = Tran_UIRoot.Find("Center/SinglePlay").GetComponent<UIButton>();
		Txt_SinglePlay_Text = Tran_UIRoot.Find("Center/SinglePlay/Text").GetComponent<Text>();
		Btn_MultiPlay = Tran_UIRoot.Find("Center/MultiPlay").GetComponent<UIButton>();
		Txt_MultiPlay_Text = Tran_UIRoot.Find("Center/MultiPlay/Text").GetComponent<Text>();
		Btn_Shop = Tran_UIRoot.Find("Center/Shop").GetComponent<UIButton>();
		Txt_Shop_Text = Tran_UIRoot.Find("Center/Shop/Text").GetComponent<Text>();
		// The four buttons from here on sit one level deeper, under Center/layout.
		Btn_Achievement = Tran_UIRoot.Find("Center/layout/Achievement").GetComponent<UIButton>();
		Btn_Sign = Tran_UIRoot.Find("Center/layout/Sign").GetComponent<UIButton>();
		Btn_Rate = Tran_UIRoot.Find("Center/layout/Rate").GetComponent<UIButton>();
		Btn_NextDay = Tran_UIRoot.Find("Center/layout/NextDay").GetComponent<UIButton>();
		Btn_Share = Tran_UIRoot.Find("Center/layout/Share").GetComponent<UIButton>();
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Bottom;
	}
}
