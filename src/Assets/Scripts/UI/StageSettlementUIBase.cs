/*
 * Looks up the result screen's widgets by fixed child paths under the root given to OnInitialize
 * and caches each in a public field. The widgets are success and fail backgrounds, three star
 * images, buttons, score, level and coin texts. The class also reports the middle canvas layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSettlementUIBase : UIBase
{
    public Transform Tran_UIRoot;
    public GameObject Gobj_SucceedBG;
    public Image Img_Star1;
    public Image Img_Star2;
    public Image Img_Star3;
    public GameObject Gobj_FailBG;
    public UIButton Btn_Double;
    public UIButton Btn_NewLife;
    public UIButton Btn_Claim;
    public UIButton Btn_Again;
    public Text Txt_Score;
    public Text Txt_LevelID;
    public GameObject Gobj_Coin;
    public Text Txt_GoldNum;
    public UIButton Btn_OpenSkin;
    public UIButton Btn_OpenAchieve;
    /// <summary>
    /// Base setup runs first, then every widget is resolved relative to uiRoot; each path must
    /// exist, since a null from Find makes the following gameObject or GetComponent call throw.
    /// </summary>
    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        Tran_UIRoot = uiRoot;
        Gobj_SucceedBG = Tran_UIRoot.Find("SucceedBG").gameObject;
        Img_Star1 = Tran_UIRoot.Find("SucceedBG/Star/Star1").GetComponent<Image>();
        Img_Star2 = Tran_UIRoot.Find("SucceedBG/Star/Star2").GetComponent<Image>();
        Img_Star3 = Tran_UIRoot.Find("SucceedBG/Star/Star3").GetComponent<Image>();
        Gobj_FailBG = Tran_UIRoot.Find("FailBG").gameObject;
        // Four buttons sit under layout and two under layout2; GetComponent returns null when the
        // object has no UIButton.
        Btn_Double = Tran_UIRoot.Find("layout/Double").GetComponent<UIButton>();
        Btn_NewLife = Tran_UIRoot.Find("layout/NewLife").GetComponent<UIButton>();
        Btn_Claim = Tran_UIRoot.Find("layout/Claim").GetComponent<UIButton>();
        Btn_Again = Tran_UIRoot.Find("layout/Again").GetComponent<UIButton>();
        Txt_Score = Tran_UIRoot.Find("Score").GetComponent<Text>();
        Txt_LevelID = Tran_UIRoot.Find("LevelID").GetComponent<Text>();
        Gobj_Coin = Tran_UIRoot.Find("Coin").gameObject;
        Txt_GoldNum = Tran_UIRoot.Find("Coin/GoldNum").GetComponent<Text>();
        Btn_OpenSkin = Tran_UIRoot.Find("layout2/OpenSkin").GetComponent<UIButton>();
        Btn_OpenAchieve = Tran_UIRoot.Find("layout2/OpenAchieve").GetComponent<UIButton>();
    }
    /// <summary>
    /// Fixed layer, returned regardless of screen state.
    /// </summary>
    public override EUICanvas GetUICanvas()
    {
        return EUICanvas.Middle;
    }
}
