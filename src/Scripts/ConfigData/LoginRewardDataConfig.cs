/*
 * Defines login reward rows, keyed by ID, with an icon, a parameter, a title and a description,
 * together with their container.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Config;
using System;

[Serializable]
public class LoginRewardData : ConfigDataBase
{
    public uint ID;

    /// <summary>
    /// Read only by DeserializeMember, which casts it to ELoginRewardType; use mType after loading.
    /// </summary>
    byte Type;

    public string Icon;

    public uint Param;

    public string Title;

    public string Desc;


    public ELoginRewardType mType;

    public override uint Key()
    {
        return ID;
    }

    public override void DeserializeMember()
    {
        mType = (ELoginRewardType)Type;
    }
}

[Serializable]
public class LoginRewardDataConfig : ConfigBase<LoginRewardData>
{

}
