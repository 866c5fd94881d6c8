/*
 * Describes prop config rows and converts raw cells into typed fields after loading.
 * DeserializeMember casts the integer prop type to EPropType, turns CanMove into a bool, and
 * parses up to two position rectangles from x,y,width,height text. LevelPropDataConfig is the
 * typed table of these rows and adds nothing of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Fight.Props;
using Assets.Config;
using System;

[Serializable]
public class LevelPropData : ConfigDataBase
{
    public uint ID;

    public string AssetName;

    private int PropType;

    public float EffectValue;

    public float EffectDuration;

    public float PropLifeTime;

    public float RefreshTimerMin;

    public float RefreshTimerMax;

    string PosRect1;

    string PosRect2;

    int CanMove;

    public float MoveDuration;

    [NonSerialized]
    public EPropType mPropType;

    [NonSerialized]
    public Rect mPosRect1;

    [NonSerialized]
    public Rect mPosRect2;

    [NonSerialized]
    public bool mCanMove;

    public override uint Key()
    {
        return ID;
    }

    public override void DeserializeMember()
    {
        // A plain cast, so an integer with no named EPropType member still converts.
        mPropType = (EPropType)PropType;

        PosRect1 = ConfigParse.DelQuotationMarks(PosRect1);
        PosRect2 = ConfigParse.DelQuotationMarks(PosRect2);
        // Any nonzero CanMove counts as true, e.g. 2 gives true.
        mCanMove = CanMove != 0;

        // The second rectangle is parsed only when the first is present; otherwise both keep the
        // default zero Rect.
        if (!ConfigParse.StringIsNull(PosRect1))
        {
            var values = ConfigParse.ToStringList(PosRect1);
            // Values fill the Rect in the order x, y, width, height, so "1,2,3,4" gives a rect at
            // (1,2) sized 3 by 4. Fewer than four values throws.
            mPosRect1 = new Rect(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]), float.Parse(values[3]));

            if (!ConfigParse.StringIsNull(PosRect2))
            {
                values = ConfigParse.ToStringList(PosRect2);
                mPosRect2 = new Rect(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]), float.Parse(values[3]));
            }
        }
    }
}

[Serializable]
public class LevelPropDataConfig : ConfigBase<LevelPropData>
{
}
