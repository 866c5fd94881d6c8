/*
 * Holds per-level config rows and a cached list of stage rows. LevelData keeps its prop IDs as
 * quoted comma strings, and DeserializeMember turns them into uint lists. LevelDataConfig keeps
 * only IDs of 1000 and above on first request, and MaxStageID reads the last entry of that cached
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Config;
using System;

[Serializable]
public class LevelData : ConfigDataBase
{
    public uint ID;

    public float AISpeed;

    public float AIIncrease;

    public string AssetName;

    private string ForeverPropID;

    private string TerminablePropID;

    public int MaxTerminablePropCount;

    public int WinScore;

    [NonSerialized]
    public List<uint> ForeverPropIDs;

    [NonSerialized]
    public List<uint> TerminablePropIDs;

    public override uint Key()
    {
        return ID;
    }

    public override void DeserializeMember()
    {
        // Quotes are stripped first so the split sees plain numbers. A cell of "0" or an empty
        // cell yields an empty list, not null.
        ForeverPropID = ConfigParse.DelQuotationMarks(ForeverPropID);
        TerminablePropID = ConfigParse.DelQuotationMarks(TerminablePropID);
        ForeverPropIDs = ConfigParse.ToUintList(ForeverPropID, ',');
        TerminablePropIDs = ConfigParse.ToUintList(TerminablePropID, ',');
    }
}

[Serializable]
public class LevelDataConfig : ConfigBase<LevelData>
{
    List<LevelData> StageList;

    public List<LevelData> GetStageList()
    {
        // The filtered list is built once and reused on later calls.
        if ( StageList == null )
        {
            StageList = GetDataList();

            // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
            for(int i = StageList.Count-1; i >= 0; --i )
            {
                if ( StageList[i].ID < 1000 )
                {
                    StageList.RemoveAt(i);
                }
            }
        }

        return StageList;
    }

    public uint MaxStageID 
    {
        get
        {
            // Returns the ID of the last kept entry, which is the largest only if the data list is
            // ordered by ID.
            return GetStageList()[StageList.Count - 1].ID;
        }
    }
}
