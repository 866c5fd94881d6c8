/*
 * Boots the game once in Start: creates the core singletons, loads the config, records the first
 * launch, initializes the managers in order and enters the menu. ChangeState swaps between the
 * MenuState and FightState objects in _states, calling the old state's Exit before the new one's
 * Enter. Escape opens the quit page, and a share callback set before the app pauses runs once when
 * it resumes.
 */
using System;
using System.Collections.Generic;
using Fight;
using UnityEngine;

// The script of the scene object "Main": starts the game and switches between the menu and the fight.
public class Main : MonoSingleton<Main>
{
    /// <summary>
    /// Chinese for any system language whose name starts with "Chinese", English for all others.
    /// </summary>
    public static EAppLanguage AppLanguage;
    public static float GameTimeStamp;

    /// <summary>
    /// Set before leaving the app to share; run by OnApplicationPause on resume.
    /// </summary>
    private static Action _shareCallBack;

    /// <summary>
    /// Each state object is created once and reused on every switch.
    /// </summary>
    private readonly Dictionary<string, State> _states = new Dictionary<string, State>
    {
        { "MenuState", new MenuState() },
        { "FightState", new FightState() },
    };
    private State _state;

    public abstract class State
    {
        public abstract void Enter();
        public abstract void Exit();
    }

    private void Start()
    {
        // Reading Instance creates these two singletons before the rest of Start runs.
        _ = Scheduler.Instance;
        _ = MessageCenter.Instance;

        AppLanguage = Application.systemLanguage.ToString().StartsWith("Chinese") ? EAppLanguage.Chinese : EAppLanguage.English;
        GameTimeStamp = CommonFunction.DateToTimeSecond(DateTime.Now);

        // Loaded before the lines below, which read LevelData here and AchievementData in
        // AchieveManager.Initialize.
        ConfigManager.Instance.Initialize();

        // Read before SetAppOpen: 0 means the app has never been opened.
        bool firstLaunch = PlayerData.Instance.GetAppOpen() == 0;
        PlayerData.Instance.Initialize();
        PlayerData.Instance.SetAppOpen();
        if (firstLaunch)
        {
            // On first launch, the stage with the smallest id is unlocked.
            LocalRecord.Level_Unlock(FirstStageID());
            PlayerData.Instance.SetNextDayGiftTime();
        }

        SoundManager.Instance.Initialize();
        SoundManager.Instance.PlayerBG("menu_music");
        ShakePhone.Instance.Initialize();
        _ = RateManager.Instance;
        AchieveManager.Instance.Initialize();
        PurchaserManager.instance.Initialize();
        GameADManager.instance.Initialize();
        _ = MonoSingleton<AdController>.Instance;
        SkinManager.Instance.Initialize();
        FightManager.Instance.Initialize();

        ChangeState("MenuState");
    }

    private static uint FirstStageID()
    {
        // With an empty stage list, uint.MaxValue is returned.
        uint first = uint.MaxValue;
        foreach (LevelData level in ConfigManager.Instance.LevelData.GetStageList())
        {
            first = Math.Min(first, level.ID);
        }
        return first;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.ShowGameUI(QuitGameUI.NAME);
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause && _shareCallBack != null)
        {
            // Cleared before the call, so the callback runs once and may set a new one.
            Action callBack = _shareCallBack;
            _shareCallBack = null;
            callBack();
        }
    }

    /// <summary>
    /// The current state exits before the next one enters; an unknown name throws after the old
    /// state has already exited.
    /// </summary>
    public void ChangeState(string name)
    {
        if (_state != null)
        {
            _state.Exit();
        }
        _state = _states[name];
        _state.Enter();
    }

    public void QuitGame()
    {
        InlandSdkTools.instance.ExitSDK();
    }

    public static void SetShareCallBack(Action callBack)
    {
        _shareCallBack = callBack;
    }
}

public class MenuState : Main.State
{
    /// <summary>
    /// One-shot: the next menu entry also opens the level page, then the flag is cleared.
    /// </summary>
    public static bool OpenLevelUI;

    public override void Enter()
    {
        UIManager.Instance.ShowGameUI(BGUI.NAME);
        UIManager.Instance.ShowGameUI(MenuUI.NAME);
        if (OpenLevelUI)
        {
            OpenLevelUI = false;
            UIManager.Instance.ShowGameUI(LevelUI.NAME);
        }
    }

    public override void Exit()
    {
        UIManager.Instance.CloseGameUI(LevelUI.NAME);
        UIManager.Instance.CloseGameUI(MenuUI.NAME);
        UIManager.Instance.CloseGameUI(BGUI.NAME);
    }
}

public class FightState : Main.State
{
    /// <summary>
    /// The fight pages closed on exit.
    /// </summary>
    private static readonly string[] Pages =
    {
        FightUI.NAME, PauseUI.NAME, FightOverUI.NAME, StageSettlementUI.NAME,
    };

    public override void Enter()
    {
        UIManager.Instance.ShowGameUI(FightUI.NAME);
        // FightUI is shown before the fight state changes to FightStart.
        FightManager.Instance.ChangeGameState(EGameState.FightStart);
    }

    public override void Exit()
    {
        FightManager.Instance.ChangeGameState(EGameState.FightExit);
        foreach (string page in Pages)
        {
            UIManager.Instance.CloseGameUI(page);
        }
    }
}
