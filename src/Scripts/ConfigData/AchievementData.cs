/*
 * Holds one row of the achievement table, keyed by ID, with per-platform achievement IDs, Chinese
 * and English text, limits, priorities and a coin reward. After loading, DeserializeMember casts
 * the raw Type integer to the mType enum.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Config;

[System.Serializable]
public class AchievementData : ConfigDataBase
{
    public uint ID;

    public string AndroidAchID;

    public string IosAchID;

    public string Name_CN;

    public string Desc_CN;

    public string Name_EN;

    public string Desc_EN;

    public string Icon;

    public int Type;

    /// <summary>
    /// Not serialized; it is only valid after DeserializeMember has run.
    /// </summary>
    [NonSerialized]
    public Achievement.EAchievementType mType;

    public int Param;

    public int ScoreLimit;

    public int SettlementUIPriority;

    public int Award_Coin;

    public byte SortPriority;

    public override uint Key()
    {
        return ID;
    }

    public override void DeserializeMember()
    {
        mType = (Achievement.EAchievementType)Type;
    }
}
