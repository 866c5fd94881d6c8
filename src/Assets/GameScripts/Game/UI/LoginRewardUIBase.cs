/*
 * Binds a login reward panel's widgets once at initialization: a coin label, close, claim and
 * double buttons, two labels, and seven reward slots that share one layout under
 * Center/RewardItemN. After the base initialization runs, each field is set by a fixed path lookup
 * below the root that was passed in. The panel reports that it belongs on the middle canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LoginRewardUIBase : UIComAnimEye
{
    public Transform Tran_UIRoot;	
	public GameObject Gobj_Center;	
	public Text Txt_GoldNum;	
	public UIButton Btn_Close;	
	/// <summary>
	/// Read from the node named "Center/Text", not from a node named after the field.
	/// </summary>
	public Text Txt_lineTitle;	
	public UIButton Btn_Claim;	
	/// <summary>
	/// Read from "Center/TextTip".
	/// </summary>
	public Text Txt_GotTip;	
	public UIButton Btn_Double;	
	/// <summary>
	/// Each slot has six fields in the same order: root object, icon image, title text, GetObj
	/// object, Desc text and CurDay image. Slots 2 to 7 repeat this pattern with their own number.
	/// </summary>
	public GameObject Gobj_RewardItem1;	
	public Image Img_RewardItem11;	
	public Text Txt_RewardItem1_Title;	
	/// <summary>
	/// Despite the Img_ prefix, this holds the GameObject itself, because the lookup takes
	/// .gameObject rather than an Image component.
	/// </summary>
	public GameObject Img_RewardItemGet1;	
	/// <summary>
	/// Filled from the slot's "Desc" child, so the field name and the node name differ.
	/// </summary>
	public Text Txt_RewardItem1_ToNext;	
	public Image Img_RewardItem1_CurDay;	
	/// <summary>
	/// Slot 2 follows the slot 1 layout; only the number in each path changes.
	/// </summary>
	public GameObject Gobj_RewardItem2;	
	public Image Img_RewardItem21;	
	public Text Txt_RewardItem2_Title;	
	public GameObject Img_RewardItemGet2;	
	public Text Txt_RewardItem2_ToNext;	
	public Image Img_RewardItem2_CurDay;	
	public GameObject Gobj_RewardItem3;	
	public Image Img_RewardItem31;	
	public Text Txt_RewardItem3_Title;	
	public GameObject Img_RewardItemGet3;	
	public Text Txt_RewardItem3_ToNext;	
	public Image Img_RewardItem3_CurDay;	
	public GameObject Gobj_RewardItem4;	
	public Image Img_RewardItem41;	
	public Text Txt_RewardItem4_Title;	
	public GameObject Img_RewardItemGet4;	
	public Text Txt_RewardItem4_ToNext;	
	public Image Img_RewardItem4_CurDay;	
	/// <summary>
	/// Slot 5 follows the same six-field pattern.
	/// </summary>
	public GameObject Gobj_RewardItem5;	
	public Image Img_RewardItem51;	
	public Text Txt_RewardItem5_Title;	
	public GameObject Img_RewardItemGet5;	
	public Text Txt_RewardItem5_ToNext;	
	public Image Img_RewardItem5_CurDay;	
	public GameObject Gobj_RewardItem6;	
	public Image Img_RewardItem61;	
	public Text Txt_RewardItem6_Title;	
	public GameObject Img_RewardItemGet6;	
	public Text Txt_RewardItem6_ToNext;	
	public Image Img_RewardItem6_CurDay;	
	/// <summary>
	/// Slot 7 is the last slot; nothing here looks up an eighth.
	/// </summary>
	public GameObject Gobj_RewardItem7;	
	public Image Img_RewardItem71;	
	public Text Txt_RewardItem7_Title;	
	public GameObject Img_RewardItemGet7;	
	public Text Txt_RewardItem7_ToNext;	
	public Image Img_RewardItem7_CurDay;	

    /// <summary>
    /// Calls the base first, then resolves every path. Transform.Find returns null for a missing
    /// child, so a renamed node makes the chained GetComponent or .gameObject call throw here.
    /// </summary>
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        
		Tran_UIRoot = uiRoot;	
		Gobj_Center = Tran_UIRoot.Find("Center").gameObject;	
		Txt_GoldNum = Tran_UIRoot.Find("Center/Coin/GoldNum").GetComponent<Text>();	
		Btn_Close = Tran_UIRoot.Find("Center/Close").GetComponent<UIButton>();	
		// The prefab node names do not always match the field names, so a change to the hierarchy
		// has to be mirrored in these path strings.
		Txt_lineTitle = Tran_UIRoot.Find("Center/Text").GetComponent<Text>();	
		Btn_Claim = Tran_UIRoot.Find("Center/Claim").GetComponent<UIButton>();	
		Txt_GotTip = Tran_UIRoot.Find("Center/TextTip").GetComponent<Text>();	
		Btn_Double = Tran_UIRoot.Find("Center/Double").GetComponent<UIButton>();	
		Gobj_RewardItem1 = Tran_UIRoot.Find("Center/RewardItem1").gameObject;	
		// The icon is nested one level deeper than the other slot children, with the slot number
		// followed by 1. For slot 3 the path is "Center/RewardItem3/Icon/Item31".
		Img_RewardItem11 = Tran_UIRoot.Find("Center/RewardItem1/Icon/Item11").GetComponent<Image>();	
		Txt_RewardItem1_Title = Tran_UIRoot.Find("Center/RewardItem1/Title").GetComponent<Text>();	
		// Takes the GameObject rather than a component, matching the field's declared type.
		Img_RewardItemGet1 = Tran_UIRoot.Find("Center/RewardItem1/GetObj").gameObject;	
		Txt_RewardItem1_ToNext = Tran_UIRoot.Find("Center/RewardItem1/Desc").GetComponent<Text>();	
		Img_RewardItem1_CurDay = Tran_UIRoot.Find("Center/RewardItem1/CurDay").GetComponent<Image>();	
		Gobj_RewardItem2 = Tran_UIRoot.Find("Center/RewardItem2").gameObject;	
		Img_RewardItem21 = Tran_UIRoot.Find("Center/RewardItem2/Icon/Item21").GetComponent<Image>();	
		Txt_RewardItem2_Title = Tran_UIRoot.Find("Center/RewardItem2/Title").GetComponent<Text>();	
		Img_RewardItemGet2 = Tran_UIRoot.Find("Center/RewardItem2/GetObj").gameObject;	
		Txt_RewardItem2_ToNext = Tran_UIRoot.Find("Center/RewardItem2/Desc").GetComponent<Text>();	
		Img_RewardItem2_CurDay = Tran_UIRoot.Find("Center/RewardItem2/CurDay").GetComponent<Image>();	
		// The same six lookups repeat for each slot. A new slot needs its own six fields and six
		// paths added in this order.
		Gobj_RewardItem3 = Tran_UIRoot.Find("Center/RewardItem3").gameObject;	
		Img_RewardItem31 = Tran_UIRoot.Find("Center/RewardItem3/Icon/Item31").GetComponent<Image>();	
		Txt_RewardItem3_Title = Tran_UIRoot.Find("Center/RewardItem3/Title").GetComponent<Text>();	
		Img_RewardItemGet3 = Tran_UIRoot.Find("Center/RewardItem3/GetObj").gameObject;	
		Txt_RewardItem3_ToNext = Tran_UIRoot.Find("Center/RewardItem3/Desc").GetComponent<Text>();	
		Img_RewardItem3_CurDay = Tran_UIRoot.Find("Center/RewardItem3/CurDay").GetComponent<Image>();	
		Gobj_RewardItem4 = Tran_UIRoot.Find("Center/RewardItem4").gameObject;	
		Img_RewardItem41 = Tran_UIRoot.Find("Center/RewardItem4/Icon/Item41").GetComponent<Image>();	
		Txt_RewardItem4_Title = Tran_UIRoot.Find("Center/RewardItem4/Title").GetComponent<Text>();	
		Img_RewardItemGet4 = Tran_UIRoot.Find("Center/RewardItem4/GetObj").gameObject;	
		Txt_RewardItem4_ToNext = Tran_UIRoot.Find("Center/RewardItem4/Desc").GetComponent<Text>();	
		Img_RewardItem4_CurDay = Tran_UIRoot.Find("Center/RewardItem4/CurDay").GetComponent<Image>();	
		Gobj_RewardItem5 = Tran_UIRoot.Find("Center/RewardItem5").gameObject;	
		Img_RewardItem51 = Tran_UIRoot.Find("Center/RewardItem5/Icon/Item51").GetComponent<Image>();	
		Txt_RewardItem5_Title = Tran_UIRoot.Find("Center/RewardItem5/Title").GetComponent<Text>();	
		Img_RewardItemGet5 = Tran_UIRoot.Find("Center/RewardItem5/GetObj").gameObject;	
		Txt_RewardItem5_ToNext = Tran_UIRoot.Find("Center/RewardItem5/Desc").GetComponent<Text>();	
		Img_RewardItem5_CurDay = Tran_UIRoot.Find("Center/RewardItem5/CurDay").GetComponent<Image>();	
		Gobj_RewardItem6 = Tran_UIRoot.Find("Center/RewardItem6").gameObject;	
		Img_RewardItem61 = Tran_UIRoot.Find("Center/RewardItem6/Icon/Item61").GetComponent<Image>();	
		Txt_RewardItem6_Title = Tran_UIRoot.Find("Center/RewardItem6/Title").GetComponent<Text>();	
		Img_RewardItemGet6 = Tran_UIRoot.Find("Center/RewardItem6/GetObj").gameObject;	
		Txt_RewardItem6_ToNext = Tran_UIRoot.Find("Center/RewardItem6/Desc").GetComponent<Text>();	
		Img_RewardItem6_CurDay = Tran_UIRoot.Find("Center/RewardItem6/CurDay").GetComponent<Image>();	
		Gobj_RewardItem7 = Tran_UIRoot.Find("Center/RewardItem7").gameObject;	
		Img_RewardItem71 = Tran_UIRoot.Find("Center/RewardItem7/Icon/Item71").GetComponent<Image>();	
		Txt_RewardItem7_Title = Tran_UIRoot.Find("Center/RewardItem7/Title").GetComponent<Text>();	
		Img_RewardItemGet7 = Tran_UIRoot.Find("Center/RewardItem7/GetObj").gameObject;	
		Txt_RewardItem7_ToNext = Tran_UIRoot.Find("Center/RewardItem7/Desc").GetComponent<Text>();	
		// The last lookup; if it throws, none of the preceding assignments are undone.
		Img_RewardItem7_CurDay = Tran_UIRoot.Find("Center/RewardItem7/CurDay").GetComponent<Image>();	
				
    }

    /// <summary>
    /// Places the panel on the middle canvas, the same one the level list and match screens use.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
       	return EUICanvas.Middle; 
    }
}
