/*
 * Drives one level button in the level-select list. Awake finds the named children ("bg", "Star1"
 * to "Star3", "LvName") and wires the click, so it must run before InitItem. InitItem then takes a
 * LevelData and reads the stored score to set the star colors, the background sprite and whether
 * the button can be clicked. A negative score means locked, zero means unlocked but not passed,
 * and a positive score means passed. A click puts the fight manager into stage mode with this
 * level's ID, then closes the level UI and switches to the fight state once closing finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 关卡Item
/// </summary>
public class LevelItem : MonoBehaviour
{
    [HideInInspector]
    public Image Img_bg;

    /// <summary>
    /// Item上的按钮
    /// </summary>
    [HideInInspector]
    public UIButton Btn_bg;

    /// <summary>
    /// 星星1图
    /// </summary>
    [HideInInspector]
    public Image Img_Star1;

    /// <summary>
    /// 星星2图
    /// </summary>
    [HideInInspector]
    public Image Img_Star2;

    /// <summary>
    /// 星星3图
    /// </summary>
    [HideInInspector]
    public Image Img_Star3;

    /// <summary>
    /// 等级名称
    /// </summary>
    [HideInInspector]
    public Text Txt_LvName;

    /// <summary>
    /// 已通过的关卡背景
    /// </summary>
    public Sprite bgPass;

    /// <summary>
    /// 已解锁的关卡背景
    /// </summary>
    public Sprite bgUnlock;

    /// <summary>
    /// 未解锁的关卡背景
    /// </summary>
    public Sprite bgLock;


    [HideInInspector]
    public LevelData Data;

    /// <summary>
    /// 画出星星的数组
    /// </summary>
    [HideInInspector]
    public Image[] Stars;

    void Awake()
    {
        // These lookups run in Awake, so a prefab missing any of the named children fails here
        // before InitItem is ever called.
        Img_bg = transform.Find("bg").GetComponent<Image>();
        Btn_bg = transform.Find("bg").GetComponent<UIButton>();
        Img_Star1 = transform.Find("Star1").GetComponent<Image>();
        Img_Star2 = transform.Find("Star2").GetComponent<Image>();
        Img_Star3 = transform.Find("Star3").GetComponent<Image>();
        Txt_LvName = transform.Find("LvName").GetComponent<Text>();

        Btn_bg.onClick.AddListener(ClickLv);
        // The array keeps the stars in order, so SetStar can treat the score as a count of leading
        // stars.
        Stars = new Image[] { Img_Star1, Img_Star2, Img_Star3 };
    }

    /// <summary>
    /// 初始化关卡数据
    /// </summary>
    /// <param name="data"></param>
    public void InitItem(LevelData data)
    {
        Data = data;
        Txt_LvName.text = Fight.FightCommon.GetLevelNum(data.ID).ToString();
        // The same score feeds both calls. For a locked level (e.g. -1), SetStar first paints all
        // stars black and SetLock then hides them.
        SetStar(LocalRecord.Level_GetScore(Data.ID));
        SetLock(LocalRecord.Level_GetScore(Data.ID));
    }

    /// <summary>
    /// 根据进度设置解锁状态
    /// </summary>
    /// <param name="num"></param>
    public void SetLock(int num)
    {
        // A score of -1, for example, gives the locked sprite, a button that can't be clicked and
        // hidden stars.
        if (num < 0)
        {
            SetLockState(true);
            Img_bg.sprite = bgLock;
            Btn_bg.interactable = false;
        }
        else
        {
            SetLockState(false);
            Btn_bg.interactable = true;

            if (num == 0)
            {
                //得分为0 背景是解锁未通关背景
                Img_bg.sprite = bgUnlock;
            }
            else
            {
                Img_bg.sprite = bgPass;
            }
        }
    }

    /// <summary>
    /// 设置星星显示状态(根据是否解锁)
    /// </summary>
    /// <param name="state"></param>
    public void SetLockState(bool state)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            // Toggling enabled rather than color keeps the colors SetStar chose, so they reappear
            // unchanged when the item is unlocked.
            Stars[i].enabled = !state;
        }
    }

    /// <summary>
    /// 设置星星状态
    /// </summary>
    /// <param name="num"></param>
    public void SetStar(int num)
    {
        // Negative scores mean locked, so they are clamped to zero and count as no stars earned.
        if (num < 0)
        {
            num = 0;
        }
        //已得到的星星
        for (int i = 0; i < num; i++)
        {
            Stars[i].color = Color.white;
        }
        //没有得到的星星
        for (int i = num; i < 3; i++)
        {
            // The upper bound 3 matches the length of Stars, so num is expected to be 0 to 3. For
            // example, num 2 turns Stars[0] and Stars[1] white and Stars[2] black.
            Stars[i].color = Color.black;
        }
    }

    private static System.Action bk;
    private void ClickLv()
    {
        // The game type and level ID are set before the UI closes, so both already hold this
        // item's values when the close callback switches to the fight state.
        Singleton<FightManager>.Instance.SetGameType(Fight.EGameType.Stage);
        Singleton<FightManager>.Instance.CurLevelID = Data.ID;
        Singleton<UIManager>.Instance.CloseGameUI("LevelUI", () => 
        {
            MonoSingleton<Main>.Instance.ChangeState("FightState");
        });
    }
}
