/*
 * Table-skin counterpart of the ball page: a recycling UIDynamic list of ShopUI_FieldItem rows.
 * Tapping a row selects the skin and equips it if owned, the ad button hands off to
 * CoinAdsManager, and the random button spends 1000 gold to unlock a locked skin. A draw unlocks
 * the first drawn index at once, then a coroutine hosted by Main scrolls through the drawn rows in
 * reverse so the highlight ends on the prize. While it runs, CurUnlockID holds the prize's ID: the
 * rows read it to keep the prize looking locked, and AutoEquip reads it to leave the prize alone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using System.Linq;

public class ShopUI_FieldPage2 
{
    protected GameObject ObjRoot;

    protected UIDynamic UIDynamic_Content;

    protected Text Txt_GetWay;

    protected  UIButton Btn_SeeAds;

    protected  UIButton Btn_RandomSkin;

    protected Text Txt_ADTimer;

    /// <summary>
    /// SkinList indices of locked skins with a positive Weight, the only ones a draw may give out.
    /// </summary>
    List<int> unlockList = new List<int>();

    private List<TableSkin> SkinList;

    private SkinManager _skinMgr;

    public TableSkin ChooseSkin;

    ShopUI_FieldItem _equipedItem;

    ShopUI_FieldItem _chooseItem;

    RectTransform _chooseItemIcon;

    bool isShowingUnlockAnimation;

    /// <summary>
    /// Prize ID during the unlock animation, and 0 otherwise; ShopUI_FieldItem compares against it.
    /// </summary>
    public uint CurUnlockID = 0;

    public ShopUI_FieldPage2(GameObject go)
    {
        ObjRoot = go;
        Transform trans = go.transform;
        UIDynamic_Content = trans.Find("Scroll View/Viewport/Content").GetComponent<UIDynamic>();
        Txt_GetWay = trans.Find("GetWay").GetComponent<Text>();
        Btn_SeeAds = trans.Find("SeeAds").GetComponent<UIButton>();
        Btn_RandomSkin = trans.Find("RandomSkin").GetComponent<UIButton>();
        Txt_ADTimer = trans.Find("SeeAds/Timer").GetComponent<Text>();

        trans.Find("SeeAds/Num").GetComponent<Text>().text = GlobalConst.SEE_ADS_AWARD.ToString();
        // Matches the 1000 gold that BtnEvnt_RandomSkin checks and deducts.
        trans.Find("RandomSkin/Num").GetComponent<Text>().text = 1000.ToString();
    
        Btn_SeeAds.onClick.AddListener(BtnEvnt_SeeAds);
        Btn_RandomSkin.onClick.AddListener(BtnEvnt_RandomSkin);
        _skinMgr = Singleton<SkinManager>.Instance;
    }

    /// <summary>
    /// Order matters: the item callback is set before the list builds its rows, and unlockList is
    /// built before SetBtn reads it. The equipped skin is searched for only among rows in use, so
    /// it starts selected only if its row exists.
    /// </summary>
    public void Init()
    {
        SkinList = Singleton<ConfigManager>.Instance.TableSkin.GetDataList();
        UIDynamic_Content.UpdateItem = UpdateItem;
        UIDynamic_Content.Init(SkinList.Count);
        SetUnlockList();
        List<UIDynamicItem> useList = UIDynamic_Content.useList;
        for (int i = 0; i < useList.Count; i++)
        {
            ShopUI_FieldItem itemComp = useList[i].GetComponent<ShopUI_FieldItem>();
            if (itemComp._data.ID == _skinMgr.TableSkinData.ID)
            {
                _equipedItem = itemComp;
                RandomChooseItem(itemComp._data, itemComp);
                SetBtn();
                break;
            }
        }
    
        Singleton<CoinAdsManager>.Instance.SetAdBtn(Btn_SeeAds, Txt_ADTimer);
    }

    public void Uninit()
    {
        Singleton<CoinAdsManager>.Instance.ClearAdBtn();
    }

    private void UpdateItem(GameObject item, int index)
    {
        item.GetComponent<ShopUI_FieldItem>().InitItem(this, SkinList[index]);
    }

    public void ChooseItem(TableSkin data, ShopUI_FieldItem itemComp)
    {
        RandomChooseItem(data, itemComp);
        SetBtn();
        AutoEquip();
    }

    /// <summary>
    /// A locked skin with Weight 0 or less can't come from the draw, so its acquisition text
    /// replaces the random and ad buttons.
    /// </summary>
    void SetBtn()
    {
        if (ChooseSkin.Weight > 0 || IsSkinUnlock(ChooseSkin.ID))
        {
            Btn_RandomSkin.gameObject.SetActive(unlockList.Count > 0);
            Btn_SeeAds.gameObject.SetActive(true);
            Txt_GetWay.enabled = false;
        }
        else
        {
            Txt_GetWay.enabled = true;
            Txt_GetWay.text = ChooseSkin.GetWayDesc();
            Btn_RandomSkin.gameObject.SetActive(false);
            Btn_SeeAds.gameObject.SetActive(false);
        }
    }

    void BtnEvnt_SeeAds()
    {
        Singleton<CoinAdsManager>.Instance.ClickSeeAD();
    }

    /// <summary>
    /// Ignored while an animation runs or when nothing is left to draw. With 6 to 8 draws
    /// requested, the first result is the prize. Gold is taken and the skin unlocked only if that
    /// prize is still locked.
    /// </summary>
    void BtnEvnt_RandomSkin()
    {
        if (isShowingUnlockAnimation)
        {
            return;
        }
        if (unlockList.Count == 0)
        {
            return;
        }
        CurUnlockID = 0;
        bool t = Singleton<PlayerData>.Instance.IsGoldEnough(1000, true);
        if (t)
        {
            isShowingUnlockAnimation = true;
            int randomCount = UnityEngine.Random.Range(6, 9);
            RandomSet<TableSkin> randomSet = new RandomSet<TableSkin>();
            for (int i = 0; i < unlockList.Count; i++)
            {
                randomSet.Add(unlockList[i], SkinList[unlockList[i]]);
            }
            List<int> randomResult = randomSet.RandomIndexs(randomCount);
            if (randomResult.Count > 0)
            {
                if (SkinList.Count > randomResult[0] && SkinList[randomResult[0]] != null)
                {
                    uint unlockedSkinID = SkinList[randomResult[0]].ID;
                    if (!IsSkinUnlock(unlockedSkinID))
                    {
                        Singleton<PlayerData>.Instance.ReduceGold(1000);
                        _skinMgr.UnlockTableSkin(unlockedSkinID);
                        CurUnlockID = unlockedSkinID;
                        MonoSingleton<Main>.Instance.StartCoroutine(ClickRandomBuy(randomResult));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps backwards through the drawn indices every 0.15 s, scrolling each into view in half
    /// that time and highlighting it from the scroll callback. The final highlight is therefore
    /// randomIndexList[0], the prize. Example: 7 entries take about 1.05 s before the icon punch.
    /// When the punch completes, it resets the animation state, rebuilds the candidates and equips
    /// the prize.
    /// </summary>
    IEnumerator ClickRandomBuy(List<int> randomIndexList)
    {
        float intervalTimer = 0.15f;
        WaitForSeconds waitForIterval = new WaitForSeconds(intervalTimer);
        while (randomIndexList.Count > 0)
        {
            int tmpIndex = randomIndexList.Count - 1;
            UIDynamic_Content.SetIndexInSightSmoothly(randomIndexList[tmpIndex], intervalTimer / 2, (go) =>
            {
                ShopUI_FieldItem item = go.GetComponent<ShopUI_FieldItem>();
                RandomChooseItem(item._data, item);
            });
            randomIndexList.RemoveAt(tmpIndex);
            yield return waitForIterval;
        }
        _chooseItem.ShowUnlockAnim(intervalTimer);
        _chooseItem.transform.GetChild(0).DOPunchScale(Vector3.one * 0.3f, intervalTimer, 4).SetEase(Ease.InSine).OnComplete(() =>
        {
            CurUnlockID = 0;
            isShowingUnlockAnimation = false;
            SetUnlockList();
            AutoEquip();
        });
    }

    /// <summary>
    /// Only acts on an owned skin other than the one being won. The old badge is cleared on the
    /// cached item if it still shows the equipped skin, since recycled rows may have been rebound.
    /// Otherwise it is cleared on the matching row in use. Then the new skin is saved and the badge
    /// moved.
    /// </summary>
    void AutoEquip()
    {
        if (IsSkinUnlock(ChooseSkin.ID))
        {
            if(ChooseSkin.ID != CurUnlockID)
            {
                if (_equipedItem != null && _equipedItem._data.ID == _skinMgr.TableSkinData.ID)
                {
                    _equipedItem.SetEquiped(false);
                }
                else
                {
                    List<UIDynamicItem> useList = UIDynamic_Content.useList;
                    for (int i = 0; i < useList.Count; i++)
                    {
                        ShopUI_FieldItem itemComp = useList[i].GetComponent<ShopUI_FieldItem>();
                        if (itemComp._data.ID == _skinMgr.TableSkinData.ID)
                        {
                            _equipedItem = itemComp;
                            _equipedItem.SetEquiped(false);
                            break;
                        }
                    }
                }
                _skinMgr.SetCurTableSkin(ChooseSkin.ID);
                _chooseItem.SetEquiped(true);
                _equipedItem = _chooseItem;
            }
        }
    }

    /// <summary>
    /// Clears and rebuilds the candidates. It hides the random button when none remain but never
    /// shows it; SetBtn does that.
    /// </summary>
    void SetUnlockList()
    {
        unlockList.Clear();
        for (int i = 0; i < SkinList.Count; i++)
        {
            if (!IsSkinUnlock(SkinList[i].ID) && SkinList[i].Weight > 0)
            {
                unlockList.Add(i);
            }
        }
        if (unlockList.Count == 0)
        {
            Btn_RandomSkin.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the old icon's anchored position and highlight before marking the new item. It leaves
    /// the buttons and equip state alone, so the draw animation can call it on every step.
    /// </summary>
    public void RandomChooseItem(TableSkin data, ShopUI_FieldItem itemComp)
    {
        ChooseSkin = data;
        if (_chooseItem != null)
        {
            _chooseItemIcon.anchoredPosition = Vector2.zero;
            _chooseItem.SetSelected(false);
        }
        _chooseItem = itemComp;
        _chooseItem.SetSelected(true);
        _chooseItemIcon = itemComp.Img_Icon.rectTransform;
    }

    bool IsSkinUnlock(uint id)
    {
        return _skinMgr.IsTableSkinUnlock(id);
    }
}
