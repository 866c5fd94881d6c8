/*
 * Defines a ball skin table row and its container. Each row gives its ID as its key and its
 * Priority as its IRandomObject weight, so a higher Priority makes the skin more likely to be
 * picked. GetWayDesc chooses the English or Chinese acquisition text from Main.AppLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Config;
using System;
using Assets.Script.RandomTool;

[Serializable]
public class BallSkin : ConfigDataBase, IRandomObject
{
    public uint ID;

    public string SkinName_CN;

    public string SkinName_EN;

    public string SourceName;

    public int Price;

    public string GetWayDesc_CN;

    public string GetWayDesc_EN;

    public int Priority;

    public override uint Key()
    {
        return ID;
    }

    /// <summary>
    /// The setter discards the value, so the weight can only be changed through Priority.
    /// </summary>
    public int Weight
    {
        get
        {
            return Priority;
        }
        set
        {

        }
    }

    /// <summary>
    /// Any language other than English gets the Chinese text.
    /// </summary>
    public string GetWayDesc()
    {
        if ( Main.AppLanguage == EAppLanguage.English )
        {
            return GetWayDesc_EN;
        }
        else
        {
            return GetWayDesc_CN;
        }
    }

    public override void DeserializeMember()
    {

    }
}

[Serializable]
public class BallSkinConfig : ConfigBase<BallSkin>
{

}
