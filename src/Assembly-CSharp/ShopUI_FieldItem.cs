/*
 * Row view for one table skin in ShopUI_FieldPage2's recycling list. It shows the icon, a lock
 * background, the equipped badge and a marker for skins that can't be drawn, and forwards taps to
 * the page. It reads the page's CurUnlockID so a just-won skin keeps its locked look until
 * ShowUnlockAnim fades the icon in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopUI_FieldItem : MonoBehaviour 
{
    [HideInInspector]
    public UIButton Btn_bg;
    [HideInInspector]
    public Image Img_bg;
    [HideInInspector]
    public Image Img_Equiped;
    [HideInInspector]
    public Image Img_Icon;
    [HideInInspector]
    public Transform Trans_Icon;
    [HideInInspector]
    public Image Img_cantRandom;

    [HideInInspector]
    public TableSkin _data;

    SkinManager _skinMgr;

    ShopUI_FieldPage2 _fieldPage;

    bool _hasInit = false;

    public Sprite lockbg;

    public Sprite seletedbg;

    public Sprite unlockbg;

    public void Init()
    {
        Btn_bg = transform.Find("bg").GetComponent<UIButton>();
        Img_bg = Btn_bg.image;
        Img_Equiped = transform.Find("Equiped").GetComponent<Image>();
        Img_Icon = transform.Find("Icon").GetComponent<Image>();
        Img_cantRandom = transform.Find("CantRandom").GetComponent<Image>();
        Trans_Icon = transform.Find("Icon");

        this.Btn_bg.onClick.AddListener(ClickItem);

        _skinMgr = Singleton<SkinManager>.Instance;
        _hasInit = true;
    }

    /// <summary>
    /// Children are looked up only on the first bind; later calls just rebind the recycled row to
    /// new data.
    /// </summary>
    public void InitItem(ShopUI_FieldPage2 page, TableSkin data)
    {
        if(!_hasInit)
        {
            Init();
            _fieldPage = page;
        }
        _data = data;
        this.Img_Icon.sprite = Singleton<SkinManager>.Instance.LoadSkinSpt(data.Icon);
        SetUnlockState();
        SetEquiped(data.ID == _skinMgr.TableSkinData.ID);
        // The marker shows for locked skins with Weight 0 or less, which the random draw never
        // picks.
        Img_cantRandom.enabled = !_skinMgr.IsTableSkinUnlock(_data.ID) && _data.Weight <= 0;
    }

    public void SetUnlockState()
    {
        // The skin being won counts as locked here, so it stays gray until its unlock animation
        // runs.
        bool isCurUnlockID = _data.ID == _fieldPage.CurUnlockID;
        if (_skinMgr.IsTableSkinUnlock(_data.ID) && !isCurUnlockID)
        {
            Img_bg.sprite = unlockbg;
            Img_Icon.color = Color.white;
        }
        else
        {
            Img_bg.sprite = lockbg;
            Img_Icon.color = Color.gray;
        }
    }

    public void SetEquiped(bool state)
    {
        this.Img_Equiped.enabled = state;
    }

    void SetBG()
    {
        if (_skinMgr.IsTableSkinUnlock(_data.ID))
        {
            Img_bg.sprite = unlockbg;
        }
        else
        {
            Img_bg.sprite = lockbg; 
        }
    }

    /// <summary>
    /// Deselecting restores the background by unlock state, except that the skin being won keeps
    /// lockbg.
    /// </summary>
    public void SetSelected(bool state)
    {
        bool isCurUnlockID = _data.ID == _fieldPage.CurUnlockID;
        if (state)
        {
            this.Img_bg.sprite = this.seletedbg;
        }
        else if(!isCurUnlockID)
        {
            SetBG();
        }
        else
        {
            Img_bg.sprite = lockbg;
        }
    }

    public void ShowUnlockAnim(float duration)
    {
        Img_cantRandom.enabled = !_skinMgr.IsTableSkinUnlock(_data.ID) && _data.Weight <= 0;
        // Fades the gray icon to white over the punch duration. The marker is recomputed because
        // the skin is now unlocked.
        Img_Icon.DOColor(Color.white, duration);
    }

    void ClickItem()
    {
        _fieldPage.ChooseItem(_data, this);
    }
}
