using UnityEngine;
using UnityEngine.UI;
//脚本工具生成的代码，不要手动修改
public class SettingUIBase:UIBase
{
	public Transform Tran_UIRoot;
	public Text Txt_GoldNum;
	public UIButton Btn_Close;
	public Text Txt_lineTitle;
	public Text Txt_TextVolume;
	public Image Img_VolumeTag;
	public UIButton Btn_Volume;
	public Text Txt_TextEffect;
	public Image Img_EffectTag;
	public UIButton Btn_Effect;
	public Text Txt_Text_Contact;
	public UIButton Btn_btn_cdkey;
	public UIButton Btn_btn_email;
	public UIButton Btn_btn_phone;
	public UIButton Btn_btn_qq;
	public GameObject Gobj_AboutUs;
	public GameObject Gobj_item_qq;

	protected override void OnInitialize(Transform uiRoot)
	{
		base.OnInitialize(uiRoot);
		Tran_UIRoot = uiRoot;
		Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();
		Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();
		Txt_lineTitle = Tran_UIRoot.Find("Center/lineTitle/lineTitle").GetComponent<Text>();
		Txt_TextVolume = Tran_UIRoot.Find("Center/Volume/TextVolume").GetComponent<Text>();
		Img_VolumeTag = Tran_UIRoot.Find("Center/Volume/ImgVolumeButton/Image").GetComponent<Image>();
		Btn_Volume = Tran_UIRoot.Find("Center/Volume/ImgVolumeButton").GetComponent<UIButton>();
		Txt_TextEffect = Tran_UIRoot.Find("Center/Effect/TextVolume").GetComponent<Text>();
		Img_EffectTag = Tran_UIRoot.Find("Center/Effect/ImgVolumeButton/Image").GetComponent<Image>();
		Btn_Effect = Tran_UIRoot.Find("Center/Effect/ImgVolumeButton").GetComponent<UIButton>();
		Txt_Text_Contact = Tran_UIRoot.Find("Center/Contact/Text_Contact").GetComponent<Text>();
		Btn_btn_cdkey = Tran_UIRoot.Find("Center/Contact/btn_cdkey").GetComponent<UIButton>();
		Btn_btn_email = Tran_UIRoot.Find("Center/Contact/btn_email").GetComponent<UIButton>();
		Btn_btn_phone = Tran_UIRoot.Find("Center/Contact/btn_phone").GetComponent<UIButton>();
		Btn_btn_qq = Tran_UIRoot.Find("Center/Contact/btn_qq").GetComponent<UIButton>();
		Gobj_AboutUs = Tran_UIRoot.Find("Center/Contact").gameObject;
		Gobj_item_qq = Tran_UIRoot.Find("Center/Contact/item_qq").gameObject;
	}

	public override EUICanvas GetUICanvas()
	{
		return EUICanvas.Middle;
	}
}
