/*
 * Turns four difficulty buttons into a level start. Each handler reports the choice to analytics,
 * stores it on FightManager and calls ToFight with a fixed level ID from 101 to 104. ToFight sets
 * single-player mode and the level, then asks Main to switch to FightState from the close callback
 * of this panel. Each time the panel is shown, it refreshes the gold count from PlayerData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DifficultyUI : DifficultyUIBase
{
    public const string NAME = "DifficultyUI";


    private void BindingBtnEvent()
    {
        Btn_Easy.onClick.AddListener(BtnEvnt_Easy);
        Btn_Normal.onClick.AddListener(BtnEvnt_Normal);
        Btn_Difficult.onClick.AddListener(BtnEvnt_Difficult);
        Btn_Crazy.onClick.AddListener(BtnEvnt_Crazy);
        Btn_Close.onClick.AddListener(BtnEvnt_Close);
    }

    private void BtnEvnt_Easy()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.P1Start(Fight.EGameDifficulty.Easy);
        // Difficulty is stored before ToFight runs, so it is already set by the time the fight
        // state is requested.
        Singleton<FightManager>.Instance.GameDif = Fight.EGameDifficulty.Easy;
        // Each difficulty has its own level ID: Easy 101, Normal 102, Difficult 103, Crazy 104.
        ToFight(101);
    }

    private void BtnEvnt_Normal()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.P1Start(Fight.EGameDifficulty.Normal);
        Singleton<FightManager>.Instance.GameDif = Fight.EGameDifficulty.Normal;
        ToFight(102);
    }

    private void BtnEvnt_Difficult()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.P1Start(Fight.EGameDifficulty.Difficult);
        Singleton<FightManager>.Instance.GameDif = Fight.EGameDifficulty.Difficult;
        ToFight(103);
    }

    private void BtnEvnt_Crazy()
    {
        MonoSingleton<GameAnalyticsManager>.Instance.P1Start(Fight.EGameDifficulty.Crazy);
        Singleton<FightManager>.Instance.GameDif = Fight.EGameDifficulty.Crazy;
        ToFight(104);
    }

    private void BtnEvnt_Close()
    {
        Singleton<UIManager>.Instance.CloseGameUI(NAME);
    }

    protected override void OnInitialize(Transform uiRoot)
    {
        base.OnInitialize(uiRoot);
        BindingBtnEvent();
    }

    /// <summary>
    /// 进入选关
    /// </summary>
    /// <param name="lvID"></param>
    private void ToFight(uint lvID)
    {
        // Game type and level ID are both set before the state change, so the fight state reads
        // the new values.
        Singleton<FightManager>.Instance.SetGameType(Fight.EGameType.Single);
        //lvID 就是关卡配置表中的唯一ID
        Singleton<FightManager>.Instance.CurLevelID = lvID;
        // The state change is deferred to the callback given to CloseGameUI instead of running
        // immediately.
        Singleton<UIManager>.Instance.CloseGameUI(NAME, () =>
        {
            MonoSingleton<Main>.Instance.ChangeState("FightState");
        });
    }

    protected override void OnShow(params object[] paras)
    {
        base.OnShow(paras);

        // Gold is read on every show, so the number is current each time the panel opens.
        Txt_GoldNum.text = Singleton<PlayerData>.Instance.Gold.ToString();
    }
}
