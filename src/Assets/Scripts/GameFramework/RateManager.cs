/*
 * Decides when to prompt the player to rate the game, keeping its counters in PlayerPrefs so they
 * survive restarts. Init restores whether a rating has succeeded and resets the daily state
 * whenever the stored month_day differs from today. FightOver adds one to a persistent game-over
 * count and opens the rating UI on every fifth game over, if PlayerData permits going to the
 * market.
 */
using System;
using UnityEngine;

public class RateManager : MonoSingleton<RateManager> {

    private int _completedP1P2Count;
    private bool _rateSucceed;
    private bool _openedToday;

    private const string key_completedP1P2Count = "RateManager_completedP1P2Count";
    private const string key_rateSucceed = "RateManager__rateSucceed";
    private const string key_lastOpenDay = "RateManager_lastOpenDay";
    private const string key_openedToday = "key_openedToday";

    private const string key_GameOverCount = "key_GameOverCount";

    public void SetGameOverCount() {
        int m_time = GetGameOverCount();
        PlayerPrefs.SetInt(key_GameOverCount, m_time + 1);
    }
    public int GetGameOverCount() {
        return PlayerPrefs.GetInt(key_GameOverCount, 0);
    }

    public override void Init() {
        base.Init();

        // Any stored value above zero counts as rated.
        _rateSucceed = PlayerPrefs.GetInt(key_rateSucceed, 0) > 0;
        string lastOpenDay = PlayerPrefs.GetString(key_lastOpenDay);
        // Today's date is saved before the comparison below, so a later Init on the same day keeps
        // the saved counters.
        PlayerPrefs.SetString(key_lastOpenDay, GetDateStr());
        if(lastOpenDay != GetDateStr()) {
            _completedP1P2Count = 0;
            _openedToday = false;
        } else {
            _completedP1P2Count = PlayerPrefs.GetInt(key_completedP1P2Count, 0);
            _openedToday = PlayerPrefs.GetInt(key_openedToday, 0) > 0;
        }
    }

    public void FightOver() {
        SetGameOverCount();
        int m_time = GetGameOverCount();
        // For example, counts 5, 10 and 15 open the prompt, but 6 does not.
        if(PlayerData.Instance.GetGotoMarket() && m_time % 5 == 0) {
            UIManager.Instance.ShowGameUI(typeof(RateUI).Name, true, OpenPackageUIEnum.GameOver);
        }
    }

    public void PassStage(uint stageid) {
    }

    public void CompletedP1P2() {
    }

    public void RateSucceed() {
        PlayerPrefs.SetInt(key_rateSucceed, 1);
    }

    private void ShowRateUI() {
        if(CanShow()) {
            Debug.LogError("此处需要用到的时候需要添加参数");
            UIManager.Instance.ShowGameUI(typeof(RateUI).Name);
            _openedToday = true;
            PlayerPrefs.SetInt(key_openedToday, 1);
        }
    }

    private bool CanShow() {
        // The rated flag is read only in Init, so a RateSucceed call takes effect here after the
        // next Init.
        return !_rateSucceed && !_openedToday;
    }

    private string GetDateStr() {
        // The year is left out, so the same month and day a year later counts as the same day.
        return string.Format("{0}_{1}", DateTime.Now.Month, DateTime.Now.Day);
    }
}
