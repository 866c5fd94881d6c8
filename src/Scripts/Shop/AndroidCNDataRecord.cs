/*
 * Keeps counts of finished 1P games per difficulty and of finished 2P games in PlayerPrefs. On
 * request it also counts stages by star score and the skins the player owns, reading them from
 * LocalRecord, ConfigManager and SkinManager.
 */
using Fight;
using UnityEngine;

// Play counts reported with the SDK's pack events (CommonFunction), kept in PlayerPrefs
public class AndroidCNDataRecord : MonoSingleton<AndroidCNDataRecord>
{
    /// <summary>
    /// {0} is filled with the difficulty's enum name, so each difficulty gets its own key.
    /// </summary>
    private const string KEY_1P_COMPLETED = "AndroidCN_1PCompleted_{0}";
    private const string KEY_2P_COMPLETED = "AndroidCN_2PCompleted";

    public void Add1PModeCompleted(EGameDifficulty dif)
    {
        // Reads, then writes: with no key yet the read gives 0, so the first completion stores 1.
        PlayerPrefs.SetInt(string.Format(KEY_1P_COMPLETED, dif), Get1PModeCompletedCount(dif) + 1);
    }

    public int Get1PModeCompletedCount(EGameDifficulty dif)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_1P_COMPLETED, dif), 0);
    }

    public void Add2PModeCompleted()
    {
        PlayerPrefs.SetInt(KEY_2P_COMPLETED, Get2PModeCompletedCount() + 1);
    }

    public int Get2PModeCompletedCount()
    {
        return PlayerPrefs.GetInt(KEY_2P_COMPLETED, 0);
    }

    // number of stages passed with 1, 2 and 3 stars
    public void GetStagePassCountByStar(out int star1, out int star2, out int star3)
    {
        star1 = star2 = star3 = 0;
        foreach (LevelData stage in Singleton<ConfigManager>.Instance.LevelData.GetStageList())
        {
            // Scores other than 1 to 3, such as 0 for a stage not passed, fall through and are not
            // counted.
            switch (LocalRecord.Level_GetScore(stage.ID))
            {
                case 1: star1++; break;
                case 2: star2++; break;
                case 3: star3++; break;
            }
        }
    }

    public int GetPlayerBallSkinCount()
    {
        return Singleton<SkinManager>.Instance.HasGotBallSkins.Count;
    }

    public int GetPlayerTableSkinCount()
    {
        return Singleton<SkinManager>.Instance.HasGotTableSkins.Count;
    }
}
