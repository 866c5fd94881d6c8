/*
 * Provides comparison methods for sorting AchievementInfo lists with List.Sort. Each method
 * compares a primary priority first and falls back to ascending ID when the priorities are equal.
 */
using System;
using UnityEngine;
using Achievement;

// 排序工具
public static class SortTool 
{
    #region AchievementInfo 排序
    public static int AchievementInfo_ByPriority(AchievementInfo a1, AchievementInfo a2)
    {
        // The arguments are reversed, so a higher SettlementUIPriority sorts first.
        int result = a2.Data.SettlementUIPriority.CompareTo(a1.Data.SettlementUIPriority);
        if (result == 0)
        {
            result = a1.ID.CompareTo(a2.ID);
        }
        return result;
    }
    /// <summary>
    /// 按照完成情况排序(已完成未领奖的排最前面,其余按完成状态排序)
    /// </summary>
    public static int AchievementInfo_ByCompletedState(AchievementInfo a1, AchievementInfo a2)
    {
        int result = 0;
        if (a1.IsCompleted == EAchievementCompletedState.Completed && a2.IsCompleted != EAchievementCompletedState.Completed)
            result = -1;
        else if (a2.IsCompleted == EAchievementCompletedState.Completed && a1.IsCompleted != EAchievementCompletedState.Completed)
            result = 1;
        else
            result = a1.IsCompleted.CompareTo(a2.IsCompleted);

        if (result == 0)
        {
            // Ties on state fall back to ascending SortPriority and then ascending ID, so the
            // order is total as long as IDs differ.
            result = a1.Data.SortPriority.CompareTo(a2.Data.SortPriority);
            if (result == 0)
            {
                result = a1.ID.CompareTo(a2.ID);
            }
        }
        return result;
    }

    #endregion
}
