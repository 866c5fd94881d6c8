/*
 * Shows table skins one per page in a paging scroll view, with next and previous arrows, a title,
 * and a buy, select or equipped state for the page in view. InstantiateIcon loads the skin list
 * and fills the view with one image per skin across frames. It then initialises the page view and
 * jumps to the equipped skin. OnPageChange sets CurTableSkin and refreshes the controls. The buy
 * and select handlers change skin state through SkinManager and then refresh the controls again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using GameAnalyticsSDK;

public class ShopUI_FieldPage 
{
    public GameObject Gobj_FieldObj;

    public UIButton Btn_Buy;

    public Text Txt_Buy_CostGold;

    public Text Txt_Title;

    public UIButton Btn_Select;

    public GameObject Gobj_Equiped;

    public UIButton Btn_Next;

    public UIButton Btn_Pre;

    public GameObject Gobj_PageView;

    public ScrollRect ScrR_PageView;

    public UIExtensions_PageView PageView;

    public Transform Gobj_Content;

    public GameObject Gobj_FieldImg;

    public Image Img_FieldImg;

    protected Text Txt_GetWay;

    public List<TableSkin> TableSkinList;

    public SkinManager _skinMgr;

    public TableSkin CurTableSkin;

    public ShopUI_FieldPage(GameObject go)
    {
        Transform trans = go.transform;
        Gobj_FieldObj = trans.Find("FieldObj").gameObject;
        Btn_Buy = trans.Find("Buy").GetComponent<UIButton>();
        Txt_Buy_CostGold = trans.Find("Buy/CostGold").GetComponent<Text>();
        Txt_Title = trans.Find("Title").GetComponent<Text>();
        Btn_Select = trans.Find("Select").GetComponent<UIButton>();
        Gobj_Equiped = trans.Find("Equiped").gameObject;
        Btn_Next = trans.Find("Next").GetComponent<UIButton>();
        Btn_Pre = trans.Find("Pre").GetComponent<UIButton>();
        Gobj_PageView = trans.Find("PageView").gameObject;
        ScrR_PageView = Gobj_PageView.transform.Find("Scroll View").GetComponent<ScrollRect>();
        PageView = Gobj_PageView.GetComponent<UIExtensions_PageView>();
        Gobj_Content = ScrR_PageView.content.transform;
        Img_FieldImg = trans.Find("PageView/Scroll View/Viewport/Content/Image").GetComponent<Image>();

        Txt_GetWay = trans.Find("GetWay").GetComponent<Text>();
    }

    /// <summary>
    /// The first skin reuses the Image already in the content, and later skins are cloned from
    /// Gobj_FieldImg. Yielding null spreads the work at one image per frame, and PageView.InitCom
    /// runs only once every page exists.
    /// </summary>
    IEnumerator InstantiateIcon()
    {
        _skinMgr = Singleton<SkinManager>.Instance;
        TableSkinList = Singleton<ConfigManager>.Instance.TableSkin.GetDataList();
        for (int i = 0; i < TableSkinList.Count; i++)
        {
            Image img;
            if (i == 0)
            {
                img = Img_FieldImg;
            }
            else
            {
                img = CommonFunction.InstantiateObject<Image>(Gobj_FieldImg, Gobj_Content);
            }
            img.sprite = Singleton<SkinManager>.Instance.LoadSkinSpt(TableSkinList[i].Icon);
            yield return null;
        }
        PageView.InitCom();
        Init();
    }

    /// <summary>
    /// Asks the page view for the page of the equipped table skin; if no entry matches, no page
    /// change is requested.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < TableSkinList.Count; i++)
        {
            if (TableSkinList[i].ID == _skinMgr.TableSkinData.ID)
            {
                PageView.GoToPage(i);
                break;
            }
        }
    }

    /// <summary>
    /// Only priced skins can be bought. A skin with Price 0 or less, or a player with too little
    /// gold, gets the hint text with ID 5 instead. On success the purchase is reported to
    /// analytics, paid for and unlocked, and the buttons are redrawn to offer Select.
    /// </summary>
    private void BtnEvnt_Buy()
    {
        if (CurTableSkin.Price > 0 && Singleton<PlayerData>.Instance.IsGoldEnough(CurTableSkin.Price))
        {
            MonoSingleton<GameAnalyticsManager>.Instance.TableSkin_Buy(CurTableSkin.ID);
            Singleton<PlayerData>.Instance.ReduceGold(CurTableSkin.Price);
            _skinMgr.UnlockTableSkin(CurTableSkin.ID);
            SetBtn();
        }
        else
        {
            Singleton<HintManager>.Instance.ShowHint(CommonString.GetStringByID(5));
        }
    }

    private void BtnEvnt_Select()
    {
        _skinMgr.SetCurTableSkin(CurTableSkin.ID);
        SetBtn();
        MonoSingleton<GameAnalyticsManager>.Instance.TableSkin_Equip(CurTableSkin.ID);
    }

    /// <summary>
    /// Relies on OnPageChange hiding the arrow on the first and last page to keep the target page
    /// in range.
    /// </summary>
    private void BtnEvnt_Next()
    {
        PageView.GoToPageBySmooting(PageView.CurrentPage + 1);
    }

    private void BtnEvnt_Pre()
    {
        PageView.GoToPageBySmooting(PageView.CurrentPage - 1);
    }

    /// <summary>
    /// index is the page position and doubles as the TableSkinList index, since the pages were
    /// created in list order.
    /// </summary>
    private void OnPageChange(int index)
    {
        Btn_Next.gameObject.SetActive(index != PageView.MaxIndex);
        Btn_Pre.gameObject.SetActive(index != 0);
        CurTableSkin = TableSkinList[index];
        SetBtn();
    }

    /// <summary>
    /// Picks one of four states. Equipped shows the badge only. Unlocked shows Select. Locked with
    /// a price shows Buy and its cost. Locked with no price shows its acquisition text. The GetWay
    /// text is hidden first so only the last case shows it.
    /// </summary>
    void SetBtn()
    {
        this.Txt_GetWay.enabled = false;
        Txt_Title.text = CurTableSkin.GetName();
        if (CurTableSkin.ID == _skinMgr.TableSkinData.ID)
        {
            Gobj_Equiped.SetActive(true);
            Btn_Select.gameObject.SetActive(false);
            Btn_Buy.gameObject.SetActive(false);
        }
        else
        {
            Gobj_Equiped.SetActive(false);
            if(_skinMgr.IsTableSkinUnlock(CurTableSkin.ID))
            {
                Btn_Select.gameObject.SetActive(true);
                Btn_Buy.gameObject.SetActive(false);
            }
            else
            {
                Btn_Select.gameObject.SetActive(false);
                if(CurTableSkin.Price > 0)
                {
                    Btn_Buy.gameObject.SetActive(true);
                    Txt_Buy_CostGold.text = CurTableSkin.Price.ToString();
                }
                else
                {
                    Btn_Buy.gameObject.SetActive(false);
                    Txt_GetWay.enabled = true;
                    Txt_GetWay.text = CurTableSkin.GetWayDesc();
                }
            }
        }
    }
}
