using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public class LoginRewardUIBase:UIComAnimEye
{
	public Transform Tran_UIRoot;
	public Text Txt_GoldNum;
	public UIButton Btn_Close;
	public Text Txt_lineTitle;
	public UIButton Btn_Claim;
	public UIButton Btn_Double;
	public GameObject Gobj_RewardItem1;
	public GameObject Gobj_RewardItem2;
	public GameObject Gobj_RewardItem3;
	public GameObject Gobj_RewardItem4;
	public GameObject Gobj_RewardItem5;
	public GameObject Gobj_RewardItem6;
	public GameObject Gobj_RewardItem7;
	public Text Txt_GotTip;

	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();
		Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();
		Txt_lineTitle = Tran_UIRoot.Find("Center/lineTitle/lineTitle").GetComponent<Text>();
		Btn_Claim = Tran_UIRoot.Find("Center/Claim").GetComponent<UIButton>();
		Btn_Double = Tran_UIRoot.Find("Center/Double").GetComponent<UIButton>();
		Gobj_RewardItem1 = Tran_UIRoot.Find("Center/RewardItem1").gameObject;
		Gobj_RewardItem2 = Tran_UIRoot.Find("Center/RewardItem2").gameObject;
		Gobj_RewardItem3 = Tran_UIRoot.Find("Center/RewardItem3").gameObject;
		Gobj_RewardItem4 = Tran_UIRoot.Find("Center/RewardItem4").gameObject;
		Gobj_RewardItem5 = Tran_UIRoot.Find("Center/RewardItem5").gameObject;
		Gobj_RewardItem6 = Tran_UIRoot.Find("Center/RewardItem6").gameObject;
		Gobj_RewardItem7 = Tran_UIRoot.Find("Center/RewardItem7").gameObject;
		Txt_GotTip = Tran_UIRoot.Find("Center/GotTip").GetComponent<Text>();
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Middle;
	}
}
