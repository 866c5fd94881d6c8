/*
 * Defines a table skin row and its container. The row holds names, prices and sprite names for the
 * players, the pause button and the score background. Four wall sprites, four light sprites and a
 * background color string are read into private fields. DeserializeMember then packs these into
 * the WallSprites and LightSprites arrays and parses the color into mBgColor. Priority serves as
 * the random-selection weight, and the name and acquisition text follow Main.AppLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Config;
using System;
using Assets.Script.RandomTool;

[Serializable]
public class TableSkin : ConfigDataBase, IRandomObject
{
    public uint ID;

    public string SkinName_CN;

    public string SkinName_EN;

    public string Icon;

    public string BgSource;

    public string Player1;

    public string Player2;

    public string PlayerLight1;

    public string PlayerLight2;

    string Wall1;

    string Wall2;

    string Wall3;

    string Wall4;

    string Light1;

    string Light2;

    string Light3;

    string Light4;

    string BgColor;

    public string PauseBtn;

    public string ScoreBg;

    public int Price;

    public string GetWayDesc_CN;

    public string GetWayDesc_EN;

    /// <summary>
    /// Filled by DeserializeMember in the order Wall1 to Wall4, so index 0 is Wall1; LightSprites
    /// follows the same order.
    /// </summary>
    public string[] WallSprites;

    public string[] LightSprites;

    /// <summary>
    /// Derived from BgColor in DeserializeMember and not serialized.
    /// </summary>
    [NonSerialized]
    public Color mBgColor;

    public int Priority;

    public override uint Key()
    {
        return ID;
    }

    public int Weight
    {
        get
        {
            return Priority;
        }
        // Ignored, as in BallSkin; change Priority instead.
        set
        {

        }
    }

    public string GetWayDesc()
    {
        if (Main.AppLanguage == EAppLanguage.English)
        {
            return GetWayDesc_EN;
        }
        else
        {
            return GetWayDesc_CN;
        }
    }

    /// <summary>
    /// Any language other than English gets the Chinese name.
    /// </summary>
    public string GetName()
    {
        if ( Main.AppLanguage == EAppLanguage.English )
        {
            return SkinName_EN;
        }
        else
        {
            return SkinName_CN;
        }
    }

    public override void DeserializeMember()
    {
        WallSprites = new string[] { Wall1, Wall2, Wall3, Wall4 };
        LightSprites = new string[] { Light1, Light2, Light3, Light4 };

        // BgColor must yield at least three integers, or the indexing below throws. For example,
        // values of 255, 128 and 0 give Color(1, about 0.502, 0, 1). Alpha is always fully opaque,
        // and any fourth value is ignored.
        List<int> colorlist = ConfigParse.ToIntList(ConfigParse.DelQuotationMarks(BgColor));
        mBgColor = new Color(colorlist[0]/255.0f, colorlist[1]/ 255.0f, colorlist[2] / 255.0f,1.0f);
    }  
}

[Serializable]
public class TableSkinConfig : ConfigBase<TableSkin>
{

}
