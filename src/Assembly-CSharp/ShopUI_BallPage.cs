/*
 * Drives a shop page of ball skins shown in a recycling UIDynamic list. Tapping an item selects it
 * and equips it if it is unlocked. A random button spends 150 gold to unlock one locked skin. A
 * draw builds a RandomSet from unlockList and unlocks the first drawn index at once. A coroutine
 * hosted by Main then scrolls through the drawn rows in reverse, so the highlight lands last on
 * the won skin. During that animation CurUnlockID holds the prize's ID, which keeps AutoEquip away
 * from it, and isShowingUnlockAnimation blocks new draws until the final tween completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Linq;
using DG.Tweening;

public class ShopUI_BallPage
{
    protected GameObject ObjRoot;

    protected UIDynamic UIDynamic_Content;

    protected UIButton Btn_Buy;

    protected Text Txt_CostGold;

    protected Text Txt_GetWay;

    protected UIButton Btn_Select;

    protected GameObject Gobj_Equiped;

    protected UIButton Btn_SeeAds;

    protected UIButton Btn_RandomSkin;

    protected Text Txt_ADTimer;

    /// <summary>
    /// Indices into SkinList, not skin IDs, of skins that are still locked and have a Weight above
    /// zero, which are the only ones a random draw may hand out. SetUnlockList rebuilds it.
    /// </summary>
    List<int> unlockList = new List<int>();

    private List<BallSkin> SkinList;

    private SkinManager _skinMgr;

    /// <summary>
    /// Cache of one UI skin instance per name, filled lazily by GetSkinObj.
    /// </summary>
    Dictionary<string, GameObject> SkinMap = new Dictionary<string, GameObject>();

    bool isShowingUnlockAnimation;

    /// <summary>
    /// ID of the skin won by the draw whose animation is still playing, and 0 otherwise. While it
    /// is set, AutoEquip will not equip that skin.
    /// </summary>
    public uint CurUnlockID = 0;

    public BallSkin ChooseSkin;

    /// <summary>
    /// Item last shown as equipped. UIDynamic recycles rows, so this item may later display a
    /// different skin, which AutoEquip checks before using it.
    /// </summary>
    ShopUI_BallItem _equipedItem;

    ShopUI_BallItem _chooseItem;

    RectTransform _chooseItemIcon;

    public  ShopUI_BallPage(GameObject go)
    {
        ObjRoot = go;
        Transform trans = go.transform;
        UIDynamic_Content = trans.Find("Scroll View/Viewport/Content").GetComponent<UIDynamic>();
        Btn_Buy = trans.Find("Buy").GetComponent<UIButton>();
        Txt_CostGold = trans.Find("Buy/CostGold").GetComponent<Text>();
        Txt_GetWay = trans.Find("GetWay").GetComponent<Text>();
        Btn_Select = trans.Find("Select").GetComponent<UIButton>();
        Gobj_Equiped = trans.Find("Equiped").gameObject;
        Btn_SeeAds = trans.Find("SeeAds").GetComponent<UIButton>();
        Btn_RandomSkin = trans.Find("RandomSkin").GetComponent<UIButton>();
        Txt_ADTimer = trans.Find("SeeAds/Timer").GetComponent<Text>();

        trans.Find("SeeAds/Num").GetComponent<Text>().text = GlobalConst.SEE_ADS_AWARD.ToString();
        // The price shown here matches the 150 gold that BtnEvnt_RandomSkin checks and deducts.
        trans.Find("RandomSkin/Num").GetComponent<Text>().text = 150.ToString();

        Btn_Buy.onClick.AddListener(ClickBuy);
        Btn_Select.onClick.AddListener(ClickSelect);
        Btn_SeeAds.onClick.AddListener(BtnEvnt_SeeAds);
        Btn_RandomSkin.onClick.AddListener(BtnEvnt_RandomSkin);

        _skinMgr = Singleton<SkinManager>.Instance;
    }

    void BtnEvnt_SeeAds()
    {
        Singleton<CoinAdsManager>.Instance.ClickSeeAD();
    }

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
        bool t = Singleton<PlayerData>.Instance.IsGoldEnough(150, true);
        if(t)
        {
            isShowingUnlockAnimation = true;
            // Unity's int Range excludes the upper bound, so 6, 7 or 8 entries are requested. With
            // a single candidate, RandomIndexs returns just one entry.
            int randomCount = UnityEngine.Random.Range(6, 9);
            RandomSet<BallSkin> randomSet = new RandomSet<BallSkin>();
            for (int i = 0; i < unlockList.Count; i++)
            {
                // Each entry keeps its SkinList index, so a drawn result maps back to both the
                // skin and its row in the scroll list.
                randomSet.Add(unlockList[i], SkinList[unlockList[i]]);
            }
            // Only the first drawn index is the prize; the remaining entries only feed the scroll
            // animation.
            List<int> randomResult = randomSet.RandomIndexs(randomCount);
            if(randomResult.Count > 0)
            {
                if (SkinList.Count > randomResult[0] && SkinList[randomResult[0]] != null)
                {
                    uint unlockedSkinID = SkinList[randomResult[0]].ID;
                    // Gold is deducted and the skin is unlocked before the animation starts, so
                    // the purchase is recorded before any of the animation plays.
                    if(!IsSkinUnlock(unlockedSkinID))
                    {
                        Singleton<PlayerData>.Instance.ReduceGold(150);
                        _skinMgr.UnlockBallSkin(unlockedSkinID);
                        CurUnlockID = unlockedSkinID;
                        // Coroutines need a MonoBehaviour and this class is a plain object, so
                        // Main hosts the coroutine.
                        MonoSingleton<Main>.Instance.StartCoroutine(ClickRandomBuy(randomResult));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the drawn list from its end back to index 0, one step every 0.15 s. Each step scrolls
    /// a row into view over 0.075 s and highlights it in the scroll callback. Example: result [12,
    /// 3, 7, 3, 9, 4] highlights 4, 9, 3, 7, 3 and finally 12, the won skin, taking about 0.9 s. It
    /// then punches the icon, and on completion it clears the animation state, rebuilds unlockList
    /// and equips the choice.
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
               ShopUI_BallItem item = go.GetComponent<ShopUI_BallItem>();
               RandomChooseItem(item._data, item);
           });
            randomIndexList.RemoveAt(tmpIndex);
            yield return waitForIterval;
        }
        // _chooseItem here is whatever item the last scroll callback selected, which should be the
        // won skin's row.
        _chooseItem.ShowUnlockAnim(intervalTimer);
        _chooseItem.transform.GetChild(0).DOPunchScale(Vector3.one * 0.3f, intervalTimer, 4).SetEase(Ease.InSine).OnComplete(() =>
        {
            // CurUnlockID must be cleared before AutoEquip runs, because AutoEquip skips the skin
            // whose ID it holds.
            CurUnlockID = 0;
            isShowingUnlockAnimation = false;
            SetUnlockList();
            AutoEquip();
        });
    }

    /// <summary>
    /// Equips ChooseSkin when it is unlocked and is not the skin mid-animation. It first clears the
    /// equipped badge on the item showing the current skin. It uses the cached _equipedItem if that
    /// still shows the skin, and otherwise searches the rows UIDynamic has in use. It then records
    /// the new skin and moves the badge to _chooseItem. Choosing the skin that is already equipped
    /// just redraws the badge on it.
    /// </summary>
    void AutoEquip()
    {
        if(IsSkinUnlock(ChooseSkin.ID))
        {
            if(ChooseSkin.ID != CurUnlockID)
            {
                if (_equipedItem != null && _equipedItem._data.ID == _skinMgr.BallSkinData.ID)
                {
                    _equipedItem.SetEquiped(false);
                }
                else
                {
                    List<UIDynamicItem> useList = UIDynamic_Content.useList;
                    for (int i = 0; i < useList.Count; i++)
                    {
                        ShopUI_BallItem itemComp = useList[i].GetComponent<ShopUI_BallItem>();
                        if (itemComp._data.ID == _skinMgr.BallSkinData.ID)
                        {
                            _equipedItem = itemComp;
                            _equipedItem.SetEquiped(false);
                            break;
                        }
                    }
                }
                _skinMgr.SetCurBallSkin(ChooseSkin.ID);
                _chooseItem.SetEquiped(true);
                _equipedItem = _chooseItem;
            }
        }
    }

    /// <summary>
    /// Rebuilds the draw candidates from scratch. It only ever hides the random button; SetBtn
    /// shows it again when candidates remain.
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
        if(unlockList.Count == 0)
        {
            Btn_RandomSkin.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the selection highlight. The previous item's icon is put back at its anchored origin
    /// and unhighlighted before the new item is marked, so only one item looks selected. It does
    /// not equip anything or update buttons, which lets the scroll animation call it on every step.
    /// </summary>
    public void RandomChooseItem(BallSkin data, ShopUI_BallItem itemComp)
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

    private void ClickBuy()
    {
    }

    private void ClickSelect()
    {
    }

    /// <summary>
    /// UpdateItem must be set before UIDynamic_Content.Init so the rows it creates get bound to
    /// skins. unlockList must be built before SetBtn reads it. The equipped skin is only looked for
    /// among rows currently in use; if none shows it, no item starts selected.
    /// </summary>
    public void Init()
    {
        SkinList = Singleton<ConfigManager>.Instance.BallSkin.GetDataList();
        UIDynamic_Content.UpdateItem = UpdateItem;
        UIDynamic_Content.Init(SkinList.Count);
        SetUnlockList();
        List<UIDynamicItem> useList = UIDynamic_Content.useList;
        for (int i = 0; i < useList.Count; i++)
        {
            ShopUI_BallItem itemComp = useList[i].GetComponent<ShopUI_BallItem>();
            if (itemComp._data.ID == _skinMgr.BallSkinData.ID)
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

    /// <summary>
    /// UIDynamic callback that rebinds a recycled row to the skin at that list position.
    /// </summary>
    private void UpdateItem(GameObject item, int index)
    {
        item.GetComponent<ShopUI_BallItem>().InitItem(this, SkinList[index]);
    }

    /// <summary>
    /// Handles a tap on an item: select it, refresh the buttons for it, then equip it if it is
    /// unlocked.
    /// </summary>
    public void ChooseItem(BallSkin data, ShopUI_BallItem itemComp)
    {
        RandomChooseItem(data, itemComp);
        SetBtn();
        AutoEquip();
    }

    /// <summary>
    /// Skins that can be drawn (Weight above 0) or are already owned show the random and ad
    /// buttons. Locked skins with no weight can't be won by the draw, so their acquisition text
    /// replaces both buttons.
    /// </summary>
    void SetBtn()
    {
        if(ChooseSkin.Weight > 0 || IsSkinUnlock(ChooseSkin.ID))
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

    /// <summary>
    /// Returns one shared instance per name. After the first call for a name, the par argument is
    /// ignored and the cached object is returned as it is.
    /// </summary>
    public GameObject GetSkinObj(string name, Transform par)
    {
        if(!SkinMap.ContainsKey(name))
        {
            GameObject skinPrefab = _skinMgr.GetBallSkinObjForUI(name);
            GameObject skinObj = CommonFunction.InstantiateGameObject(skinPrefab, par);
            SkinMap.Add(name, skinObj);
        }
        return SkinMap[name];
    }

    bool IsSkinUnlock(uint id)
    {
        return _skinMgr.IsBallSkinUnlock(id);
    }
}

#region 随机工具

/// <summary>
/// Wraps a value together with its position in the source list. Its Weight is exposed through
/// IRandomObject and copied once at construction.
/// </summary>
public class RandomSetData<T> : Assets.Script.RandomTool.IRandomObject where T : Assets.Script.RandomTool.IRandomObject
{
    public int Index;
    public T Data;
    public RandomSetData(int i, T data)
    {
        Index = i;
        Data = data;
        Weight = data.Weight;
    }
    #region implemented abstract members of IRandomObject

    public int Weight
    {
        get;
        set;
    }
    #endregion
}

public class RandomSet<T> where T : Assets.Script.RandomTool.IRandomObject
{
    List<RandomSetData<T>> _dataList = new List<RandomSetData<T>>();

    public void Add(int index, T data)
    {
        _dataList.Add(new RandomSetData<T>(index, data));
    }

    public void Clear()
    {
        _dataList.Clear();
    }

    /// <summary>
    /// The first result is picked by RandomHelper.GetRandomList from all entries. Each later result
    /// is uniform over the entries; if it repeats the previous result, it moves to the next entry,
    /// or to the previous one at the end. So with two or more entries, no two neighbours match. A
    /// single entry yields a one-item list whatever count is. Example: with entries at indices 2
    /// and 5, a first pick of 5 and count 3 gives [5, 2, 5].
    /// </summary>
    public List<int> RandomIndexs(int count)
    {
        List<int> result = new List<int>();
        if(_dataList.Count == 1)
        {
            result.Add(_dataList[0].Index); 
            return result;
        }
        List<RandomSetData<T>> tmplist =   Assets.Script.RandomTool.RandomHelper.GetRandomList(_dataList, 1);
        result.Add(tmplist[0].Index);
        count--;
        while (count > 0)
        {
            int index = UnityEngine.Random.Range(0, _dataList.Count);
            if(_dataList[index].Index != result[result.Count - 1])
            {
                result.Add(_dataList[index].Index);
                count--;
            }
            else
            {
                if (index + 1 < _dataList.Count)
                {
                    index += 1;
                }
                else if(index - 1 >= 0)
                {
                    index -= 1;
                }
                result.Add(_dataList[index].Index);
                count--;
            }
        }
        return result;
    }
}

#endregion
