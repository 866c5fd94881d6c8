/*
 * Fills one achievement row on the settlement screen. Awake finds the description, icon and
 * progress text by child path, and InitItem then fills them from an AchievementInfo, taking the
 * icon sprite from the achievement manager. Text follows the app language. Progress shows as
 * "progress/param" unless the goal is met and the GeneralID is absent from the manager's
 * DefaultShowCompleted set; in that case a localized "completed" word replaces the numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Achievement;

public class SettlementUI_AchieveItem : MonoBehaviour
{
    public UnityEngine.UI.Text Txt_Desc;
    public UnityEngine.UI.Image Img_Icon;
    public UnityEngine.UI.Text Txt_Progress;

    void Awake()
    {
        Txt_Desc = transform.Find("Desc").GetComponent<Text>();
        Img_Icon = transform.Find("Icon").GetComponent<Image>();
        Txt_Progress = transform.Find("BG/Progress").GetComponent<Text>();
    }

    public void InitItem(AchievementInfo info)
    {
        AchievementData data = info.Data;
        // icon
        Img_Icon.sprite = Singleton<AchieveManager>.Instance.GetAchievementIcon(data.Icon);
        // 进度
        int progress = info.Progress;
        // True once progress meets or passes the target, e.g. 5 of 5 or 7 of 5.
        if (progress >= data.Param)
        {
            if (!Singleton<AchieveManager>.Instance.DefaultShowCompleted.Contains(info.GeneralID))
            {
                string completeStr = string.Empty;
                // Only Chinese and English set a word; any other language leaves the empty string
                // in the progress text.
                switch (Main.AppLanguage)
                {
                    case EAppLanguage.Chinese: completeStr = "完成"; break;
                    case EAppLanguage.English: completeStr = "Completed"; break;
                }
                Txt_Progress.text = completeStr;
            }
            else
            {
                // IDs listed in DefaultShowCompleted keep the numeric form even when finished, so
                // 7 of 5 shows as "7/5".
                Txt_Progress.text = string.Format("{0}/{1}", progress, data.Param);
            }
        }
        else
        {
            Txt_Progress.text = string.Format("{0}/{1}", progress, data.Param);

        }

        // Languages other than these two leave Txt_Desc with whatever text it already had.
        switch (Main.AppLanguage)
        {
            case EAppLanguage.Chinese:
                Txt_Desc.text = data.Name_CN;
                break;
            case EAppLanguage.English:
                Txt_Desc.text = data.Name_EN;
                break;
        }
    }
}
