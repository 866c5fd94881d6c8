/*
 * Builds one AchievementInfo per config row in Initialize, with progress and state loaded from
 * PlayerPrefs. Fight code reports events to TriggerEnter, which turns them into Judge calls per
 * achievement type. Judge saves each change and completes rows that reach Param. Rewards move a
 * row from Completed to GotReward and add its gold. Whenever the count of claimable rewards
 * changes, message 21 is sent.
 */
using System;
using System.Collections.Generic;
using Achievement;
using Fight;
using UnityEngine;

// Judges the fight events against the AchievementData rows, keeps progress and state in PlayerPrefs, pays the rewards.
// Only matches against the AI count; player One is the player.
public class AchieveManager : Singleton<AchieveManager>
{
    /// <summary>
    /// Every achievement, in config key order.
    /// </summary>
    public List<AchievementInfo> AchieveList = new List<AchievementInfo>();
    /// <summary>
    /// Rebuilt by UpdateLists: holds both Completed rows and rows whose reward was already taken.
    /// </summary>
    public List<AchievementInfo> CompletedList = new List<AchievementInfo>();
    /// <summary>
    /// Number of rows in Completed state, i.e. rewards still to claim.
    /// </summary>
    public int CanGetAwardCount;
    // kinds (GeneralID) whose progress stays shown as numbers once completed: the running totals
    public List<uint> DefaultShowCompleted = new List<uint> { (uint)EAchievementType.HitCount, (uint)EAchievementType.GoalCount };

    private const string KEY_PROGRESS = "Achieve_Progress_";
    private const string KEY_STATE = "Achieve_State_";
    // StagePass progress is the highest stage passed; stage ids start above 1000 (LevelDataConfig), so 1000 = none yet
    private const int NO_STAGE_PASSED = 1000;

    // the match being played
    private EGameType _gameType;
    /// <summary>
    /// False in Multi games, so those matches judge nothing.
    /// </summary>
    private bool _counts;
    /// <summary>
    /// The player's goals in the current match, for GoalMaster.
    /// </summary>
    private int _matchGoals;
    /// <summary>
    /// The player's hits since the last round begin or end, for HitMaster.
    /// </summary>
    private int _roundHits;

    public void Initialize()
    {
        AchieveList.Clear();
        foreach (AchievementData data in ConfigManager.Instance.AchievementData.GetDataList())
        {
            AchievementInfo info = new AchievementInfo();
            info.ID = data.ID;
            info.GeneralID = (uint)data.mType;
            info.Data = data;
            // StagePass defaults to 1000 and the other types to 0 when nothing has been saved yet.
            info.Progress = PlayerPrefs.GetInt(KEY_PROGRESS + data.ID, data.mType == EAchievementType.StagePass ? NO_STAGE_PASSED : 0);
            info.IsCompleted = (EAchievementCompletedState)PlayerPrefs.GetInt(KEY_STATE + data.ID, 0);
            AchieveList.Add(info);
        }
        UpdateLists();
    }

    public void TriggerEnter(EAchievementTrigger trigger, params object[] args)
    {
        // Count before the event, compared at the end to tell whether any achievement completed.
        int claimable = CanGetAwardCount;
        switch (trigger)
        {
            case EAchievementTrigger.FightStart:
                _gameType = (EGameType)args[0];
                // FightStart's args[0] is the game type; it resets the per-match counters.
                _counts = _gameType != EGameType.Multi;
                _matchGoals = 0;
                _roundHits = 0;
                break;
            case EAchievementTrigger.RoundBegin:
            case EAchievementTrigger.RoundEnd:
                _roundHits = 0;
                break;
            case EAchievementTrigger.HitBall:
                if (_counts && (EPlayerIndex)args[0] == EPlayerIndex.One)
                {
                    _roundHits++;
                    Judge(EAchievementType.HitCount, (info) => info.Progress + 1);
                    // Keeps the best round: 7 hits this round against a stored 5 gives 7; against
                    // a stored 9, the value is unchanged and Judge skips the row.
                    Judge(EAchievementType.HitMaster, (info) => Math.Max(info.Progress, _roundHits));
                }
                break;
            case EAchievementTrigger.Goal:
                if (_counts)
                {
                    // args[0] is the scorer; the last hitter comes from FightManager, so own goals
                    // can be told apart.
                    OnGoal((EPlayerIndex)args[0], FightManager.Instance.LastHitBallPlayer);
                }
                break;
            case EAchievementTrigger.FightOver:
                if (_counts)
                {
                    OnFightOver((uint)args[0], (int)args[1], (int)args[2]);
                }
                break;
        }
        // Only a completion changes the count here, so the message goes out just when a new reward
        // becomes claimable.
        if (CanGetAwardCount != claimable)
        {
            MessageCenter.Instance.SendNotification(21u);
        }
    }

    private void OnGoal(EPlayerIndex scorer, EPlayerIndex lastHitter)
    {
        if (scorer == EPlayerIndex.One)
        {
            _matchGoals++;
            Judge(EAchievementType.GoalCount, (info) => info.Progress + 1);
            Judge(EAchievementType.GoalMaster, (info) => Math.Max(info.Progress, _matchGoals));
            if (lastHitter == EPlayerIndex.Two)
            {
                // the opponent put the puck into its own goal
                Judge(EAchievementType.LuckeyBall, (info) => info.Progress + 1);
            }
            // The player scored while player Two was frozen by a prop.
            if (FightManager.Instance.PropContainer.IsPlayer2Freezing())
            {
                Judge(EAchievementType.FreezingGoal, (info) => info.Progress + 1);
            }
        }
        else if (lastHitter == EPlayerIndex.One)
        {
            // the player put the puck into his own goal
            Judge(EAchievementType.TragicBall, (info) => info.Progress + 1);
        }
    }

    private void OnFightOver(uint levelId, int score1, int score2)
    {
        // A draw counts as a loss here and breaks the win streak.
        bool win = score1 > score2;
        if (win)
        {
            Judge(EAchievementType.FirstBlood, (info) => info.Progress + 1);
            // WinCount is a streak: a loss sets it back to 0 below.
            Judge(EAchievementType.WinCount, (info) => info.Progress + 1);
            // Counts only wins in which the opponent scored exactly the row's ScoreLimit.
            Judge(EAchievementType.FixedScore, (info) => score2 == info.Data.ScoreLimit ? info.Progress + 1 : info.Progress);
            if (score2 == 0)
            {
                Judge(EAchievementType.CompletelySucceed, (info) => info.Progress + 1);
            }
            if (_gameType == EGameType.Stage)
            {
                // progress = the highest stage passed
                Judge(EAchievementType.StagePass, (info) => Math.Max(info.Progress, (int)levelId));
            }
            else if (levelId >= 101 && levelId <= 104)
            {
                // Level ids 101–104 map to DefeatAI1 and the three types after it, e.g. 103 gives
                // DefeatAI1 + 2.
                Judge(EAchievementType.DefeatAI1 + (int)(levelId - 101), (info) => info.Progress + 1);
            }
        }
        else
        {
            // the streak is broken
            Judge(EAchievementType.WinCount, (info) => 0);
            // A loss in which the player scored nothing.
            if (score1 == 0)
            {
                Judge(EAchievementType.CompletelyFail, (info) => info.Progress + 1);
            }
        }
    }

    // sets the new progress of every uncompleted achievement of the type, completing those that reach Param
    private void Judge(EAchievementType type, Func<AchievementInfo, int> progress)
    {
        foreach (AchievementInfo info in AchieveList)
        {
            // Completed and rewarded rows are frozen: their progress never changes again.
            if (info.Data.mType != type || info.IsCompleted != EAchievementCompletedState.Uncompleted)
            {
                continue;
            }
            int value = progress(info);
            // Unchanged values are neither written nor saved, so Max-style rules cost nothing when
            // no record is broken.
            if (value == info.Progress)
            {
                continue;
            }
            info.Progress = value;
            // E.g. Param 10 and progress going from 9 to 10 completes the row; lists are refreshed
            // at once so CanGetAwardCount reflects it.
            if (info.Progress >= info.Data.Param)
            {
                info.IsCompleted = EAchievementCompletedState.Completed;
                UpdateLists();
            }
            Save(info);
        }
    }

    public void GetAchieveReward(AchievementInfo info)
    {
        // Only a Completed row pays; calling again after GotReward does nothing, so gold is added
        // once.
        if (info.IsCompleted != EAchievementCompletedState.Completed)
        {
            return;
        }
        // The state is saved before the gold is added.
        info.IsCompleted = EAchievementCompletedState.GotReward;
        Save(info);
        UpdateLists();
        PlayerData.Instance.AddGold(info.Data.Award_Coin);
        MessageCenter.Instance.SendNotification(21u);
    }

    // Judge completes an achievement as soon as it reaches Param: only the lists and the menu's badge are left to refresh.
    public void RefreshAchievementState()
    {
        UpdateLists();
        MessageCenter.Instance.SendNotification(21u);
    }

    public Sprite GetAchievementIcon(string icon)
    {
        return MonoSingleton<ResourceManager>.Instance.LoadSprite("Achievement/" + icon);
    }

    private void UpdateLists()
    {
        // FindAll builds new lists, so lists handed out earlier are not changed.
        CompletedList = AchieveList.FindAll((info) => info.IsCompleted != EAchievementCompletedState.Uncompleted);
        CanGetAwardCount = CompletedList.FindAll((info) => info.IsCompleted == EAchievementCompletedState.Completed).Count;
    }

    private void Save(AchievementInfo info)
    {
        // Two PlayerPrefs keys per row id, read back in Initialize.
        PlayerPrefs.SetInt(KEY_PROGRESS + info.ID, info.Progress);
        PlayerPrefs.SetInt(KEY_STATE + info.ID, (int)info.IsCompleted);
    }
}
