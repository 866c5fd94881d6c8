/*
 * Defines stage goal rows, each keyed by ID, that pair a goal Type and Param with a sound asset
 * and an effect asset, together with their container.
 */
using UnityEngine;
using Assets.Config;
using System;

/// <summary>
/// 关卡过关条件表
/// </summary>
[Serializable]
public class StageAchievementData : ConfigDataBase
{
    public uint ID;

    public int Type;

    public int Param;

    public string SoundAsset;

    public string EffectAsset;

    public override uint Key()
    {
        return ID;
    }

    /// <summary>
    /// Empty because no field needs conversion after loading.
    /// </summary>
    public override void DeserializeMember()
    {
    }
}

[Serializable]
public class StageAchievementDataConfig : ConfigBase<StageAchievementData>
{
}
