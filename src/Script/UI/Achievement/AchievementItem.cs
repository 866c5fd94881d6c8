/*
 * Fills one row of the achievement list. Awake finds the child widgets by name and wires the
 * reward button. InitItem then fills in the icon, the reward amount, the text for the current
 * language, the progress text and the button state for one AchievementInfo. Clicking the button
 * claims the reward through AchieveManager and calls SetState again.
 */
using UnityEngine;
using UnityEngine.UI;
using Achievement;
using Fight;

public class AchievementItem : MonoBehaviour
{
    public UnityEngine.UI.Text Txt_Desc;                // 成就描述信息
    public UnityEngine.UI.Text Txt_Name;                // 成就名称
    public UnityEngine.UI.Text Txt_UncompleteTip;       // 提示信息（还差m级没有通过）
    public UnityEngine.UI.Text Txt_Progress;            // 当前成就进度
    public UnityEngine.UI.Image Img_Icon;               // 成就图标
    public UnityEngine.UI.UIButton Btn_GetCoin;         // 领取成就奖励
    public UnityEngine.UI.Image Img_Completed;          // 已经完成的成就提示
    public UnityEngine.UI.Text Txt_GoldNum;             // 成就奖励的金币数量

    /*成就界面UI*/
    private AchievementUI _achievementUI;
    /// <summary>
    /// 成就当前进度的格式化字符串
    /// </summary>
    private const string _PROGRESS_FMT = "{0}/{1}";

    private AchievementInfo _info;

    /// <summary>
    /// 进度达到成就要求时的进度颜色
    /// </summary>
    private Color completedColor = new Color32(113, 216, 255, 255);

    void Awake()
    {
        // These lookups replace any references set in the Inspector, so the prefab must contain
        // children with these exact names.
        Txt_Desc = transform.Find("Desc").GetComponent<Text>();
        Txt_Name = transform.Find("Name").GetComponent<Text>();
        Txt_Progress = transform.Find("Progress").GetComponent<Text>();
        Img_Icon = transform.Find("Icon").GetComponent<Image>();
        Img_Completed=transform.Find("Completed").GetComponent<Image>();
        Btn_GetCoin=transform.Find("GetCoin").GetComponent<UIButton>();
        Txt_GoldNum = transform.Find("GetCoin/GoldNum").GetComponent<Text>();
        Btn_GetCoin.onClick.AddListener(GetCoinClick);
    }

    public void InitItem(AchievementUI ui, AchievementInfo info)
    {
        _achievementUI = ui;
        _info = info;
        // The cached AchievementInfo is read again by SetState and GetCoinClick after this call.
        AchievementData data = info.Data;
        // icon
        Img_Icon.sprite = Singleton<AchieveManager>.Instance.GetAchievementIcon(data.Icon);

        Txt_GoldNum.text = info.Data.Award_Coin.ToString();

        #region 根据游戏语言显示配置表对应的字段
        /// 根据当前游戏语言显示对应语言字段的文本信息
        switch (Main.AppLanguage)
        {
            case EAppLanguage.Chinese:
                /// 简体中文
                Txt_Name.text = data.Name_CN;
                Txt_Desc.text = data.Desc_CN;
                break;
            // For any other language value, the name and description keep whatever text they had
            // before.
            case EAppLanguage.English:
                /// 英文
                Txt_Name.text = data.Name_EN;
                Txt_Desc.text = data.Desc_EN;
                break;
        }
        #endregion

        // 根据成就完成状态执行相应操作
        SetState();

        // 进度
        int progress = info.Progress;
        if(progress >= data.Param)
        {
            // Progress is capped at the target for display. For example, progress 20 against a
            // Param of 15 shows "15/15" in the highlight colour.
            progress = data.Param;
            // 进度达到成就要求时，使用带颜色的字进行显示
            Txt_Progress.color = completedColor;
        }
        else
        {
            Txt_Progress.color = Color.white;
        }
        // 针对过关型成就，进度信息格式化如为：12-15
        if (data.mType == EAchievementType.StagePass)
        {
            // For stage-pass achievements, both the progress and the target are level values. Each
            // is converted with FightCommon.GetLevelNum before formatting.
            Txt_Progress.text = string.Format(_PROGRESS_FMT, FightCommon.GetLevelNum((uint)progress), FightCommon.GetLevelNum((uint)data.Param));
        }
        else
        {
            Txt_Progress.text = string.Format(_PROGRESS_FMT, progress, data.Param);
        }
    }


    void SetState()
    {
        // After the reward is claimed, the button is hidden and the completed marker is shown
        // instead.
        if (_info.IsCompleted == EAchievementCompletedState.GotReward)
        {
            Img_Completed.enabled = true;
            Btn_GetCoin.gameObject.SetActive(false);
        }
        else
        {
            Img_Completed.enabled = false;
            Btn_GetCoin.gameObject.SetActive(true);
            if (_info.IsCompleted == EAchievementCompletedState.Completed)
            {
                Btn_GetCoin.interactable = true;
            }
            else if (_info.IsCompleted == EAchievementCompletedState.Uncompleted)
            {
                // For any state other than Completed or Uncompleted, interactable keeps its
                // previous value.
                Btn_GetCoin.interactable = false;
            }
        }
    }

    void GetCoinClick()
    {
        // This guard ignores clicks before InitItem has run and clicks on achievements that are
        // not claimable.
        if (_info != null && _info.IsCompleted == EAchievementCompletedState.Completed)
        {
            Singleton<AchieveManager>.Instance.GetAchieveReward(_info);
            // SetState reads _info.IsCompleted again, so the row shows whatever state the reward
            // call left behind.
            SetState();
        }
    }
}
