/*
 * Displays one ball skin in the shop grid. InitItem binds the child widgets once, then takes the
 * skin graphic from the owning ShopUI_BallPage and sets the background, tint, equipped marker and
 * random marker. The page calls SetSelected, SetEquiped and ShowUnlockAnim as the player browses.
 * Clicks are forwarded to the page's ChooseItem.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;

public class ShopUI_BallItem : MonoBehaviour
{
    // 按钮
    [HideInInspector]
    public UIButton Btn_bg;

    /// <summary>
    /// bg图
    /// </summary>
    [HideInInspector]
    public Image Img_bg;

    /// <summary>
    /// 装备成功
    /// </summary>
    [HideInInspector]
    public Image Img_Equiped;

    /// <summary>
    /// 图标
    /// </summary>
    [HideInInspector]
    public Image Img_Icon;

    /// <summary>
    /// 图标节点
    /// </summary>
    [HideInInspector]
    public Transform Trans_Icon;

    /// <summary>
    /// 标记为不可以随机到的皮肤
    /// </summary>
    [HideInInspector]
    public Image Img_cantRandom;

    /// <summary>
    /// 皮肤数据
    /// </summary>
    [HideInInspector]
    public BallSkin _data;

    /// <summary>
    /// Spine-Unity组件
    /// </summary>
    [HideInInspector]
    public SkeletonGraphic SkeletonGraphic;

    private SkinManager _skinMgr;

    private ShopUI_BallPage _ballPage;

    /// <summary>
    /// 是否已经执行初始化
    /// </summary>
    private bool _hasInit;

    public Sprite lockbg;
    public Sprite seletedbg;
    public Sprite unlockbg;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Init must run before any other method, because every method uses these references or
        // _skinMgr.
        this.Btn_bg = transform.Find("bg").GetComponent<UIButton>();
        this.Img_bg = this.Btn_bg.image;
        this.Img_Equiped = transform.Find("Equiped").GetComponent<Image>();
        this.Img_Icon = transform.Find("Icon").GetComponent<Image>();
        this.Img_cantRandom = transform.Find("CantRandom").GetComponent<Image>();
        this.Trans_Icon = transform.Find("Icon");
        Btn_bg.onClick.AddListener(ClickItem);
        _skinMgr = Singleton<SkinManager>.Instance;

        _hasInit = true;
    }

    /// <summary>
    /// 初始化显示
    /// </summary>
    /// <param name="data"></param>
    public void InitItem(ShopUI_BallPage page,BallSkin data)
    {
        if(!_hasInit)
        {
            Init();
            // The page is stored only on the first call. A later InitItem with a different page
            // keeps the first one.
            this._ballPage = page;
        }
        _data = data;

        // 设置球的图片
        SetBallIcon();
        // 设置可解锁状态
        SetUnlockState();
        // 是否已装备
        SetEquiped(data.ID == _skinMgr.BallSkinData.ID);
        //设置不可以随机标记(权重大于0的皮肤，即使是未解锁的也会被标记为可以随机到)
        Img_cantRandom.enabled = !_skinMgr.IsBallSkinUnlock(_data.ID)&&!(_data.Weight>0);
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    void SetBallIcon()
    {
        // The page returns a skin object for the SourceName. It may come from another item's icon
        // node, so it is moved here when needed.
        GameObject selected = _ballPage.GetSkinObj(_data.SourceName, Trans_Icon);
        SkeletonGraphic = selected.GetComponentInChildren<SkeletonGraphic>();

        //当前不在Item显示的容器下时，重置父节点和父坐标
        if (selected.transform.parent != Trans_Icon)
        {
            selected.transform.SetParent(Trans_Icon);
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
        }
        //将其他子节点全部隐藏
        if(Trans_Icon.childCount>1)
        {
            // Every child other than the selected one is hidden, so only the current skin shows.
            for (int i = 0; i < Trans_Icon.childCount; i++)
            {
                GameObject go = Trans_Icon.GetChild(i).gameObject;
                if(selected!=go)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 刷新皮肤Item上Bg显示
    /// </summary>
    void SetBG()
    {
        // Unlike SetUnlockState, this changes only the background sprite and leaves the skeleton
        // tint alone.
        if (_skinMgr.IsBallSkinUnlock(_data.ID))
        {
            Img_bg.sprite = unlockbg;
        }
        else
        {
            Img_bg.sprite = lockbg;
        }
    }

    /// <summary>
    /// 设置解锁状态
    /// </summary>
    public void SetUnlockState()
    {
        // The skin matching CurUnlockID shows as locked, with a black tint and the lock
        // background, even after it is unlocked.
        bool isCurUnlockID = _data.ID == _ballPage.CurUnlockID;
        //解锁未选中状态
        if (_skinMgr.IsBallSkinUnlock(_data.ID)&&!isCurUnlockID)
        {
            Img_bg.sprite = unlockbg;
            SkeletonGraphic.color = Color.white;
        }
        else //未解锁和选中状态
        {
            Img_bg.sprite = lockbg;
            SkeletonGraphic.color = Color.black;
        }
    }

    /// <summary>
    /// 播放解锁动画
    /// </summary>
    public void ShowUnlockAnim(float duration)
    {
        // The tint fades from its current colour to white over duration. The random marker is then
        // refreshed from the current unlock state.
        SkeletonGraphic.DOColor(Color.white, duration);
        Img_cantRandom.enabled = !_skinMgr.IsBallSkinUnlock(_data.ID) && !(_data.Weight > 0);
    }

    /// <summary>
    /// 设置装备标志显示/隐藏
    /// </summary>
    /// <param name="state"></param>
    public void SetEquiped(bool state)
    {
        Img_Equiped.enabled = state;
    }

    /// <summary>
    /// 显示/隐藏选中状态
    /// </summary>
    /// <param name="state"></param>
    public void SetSelected(bool state)
    {
        bool isCurUnlockID = _data.ID == _ballPage.CurUnlockID;
        //选中
        if (state)
        {
            // The idle animation loops on track 0 while the item is selected.
            SkeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
            Img_bg.sprite = seletedbg;
        }
        else
        {
            /*清空动画显示*/
            SkeletonGraphic.AnimationState.SetEmptyAnimation(0, 0);
            if (!isCurUnlockID)
            {
                SetBG();
            }
            else
            {
                // The skin matching CurUnlockID goes back to the lock background rather than the
                // one for its unlock state.
                Img_bg.sprite = lockbg;
            }
        }
    }

    #region 回调

    /// <summary>
    /// 点击item
    /// </summary>
    private void ClickItem()
    {
        _ballPage.ChooseItem(_data, this);
    }
    #endregion
}
