/*
 * Host facts replay menu flows through HostRun.Play and look for UI text lines and saved
 * PlayerPrefs entries. Some edit the prefs file with HostRun.Save between runs to move a saved
 * date back a day. In-process facts reset achievements with FreshAchievements and fire
 * AchieveManager triggers through Goal and Match. Others set PlayerPrefs keys before building
 * PlayerData or showing LoginRewardUI, then read results from shared singletons, so each step
 * depends on the state the earlier steps leave.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Achievement;
using Fight;
using Fight.Props;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's other features through the host, then their rules in-process: achievements, login reward, share.
public class MenuTests
{
    /// <summary>
    /// The prefix of the menu's gold line; a test appends the expected amount.
    /// </summary>
    private const string MenuGold = "MenuUI/top_right/Coin/GoldNum = ";

    [Fact]
    public void AWonMatchCompletesAchievementsWhoseCoinsAreClaimedOnce()
    {
        // Seven goals into GoalUp on Easy win the match 7:0. The script then quits to the
        // achievement page and clicks the first entry's coin button twice.
        List<string> commands = new List<string> { "click MenuUI/Center/SinglePlay", "click DifficultyUI/Center/Easy" };
        for (int i = 0; i < 7; i++)
        {
            commands.Add("enter FightRoot/ball Table_Normal(Clone)/GoalUp");
            commands.Add("wait 1");
        }
        commands.AddRange(new[] { "click FightOverUI/Single/Quit", "click MenuUI/Center/layout/Achievement",
            "click content/00000/GetCoin", "click content/00000/GetCoin" });

        string output = HostRun.Play(HostRun.NewPrefs(), commands.ToArray());

        // first blood, goal master, easy AI beaten, flawless; the first claimable one is first blood (50)
        Assert.Contains("AchievementUI/Center/lineTitle/lineTitle = 4/17\n", output);
        Assert.Contains("00000/Name = " + (HostRun.Chinese ? "首胜" : "First Blood") + "\n", output);
        // After the first entry's coins are claimed, the page's gold reads 150.
        Assert.Contains("AchievementUI/Center/Coin/GoldNum = 150\n", output);
        // The second click finds no button, so the coins can be claimed only once.
        Assert.Contains("no button content/00000/GetCoin\n", output);
    }

    [Fact]
    public void LoginRewardPaysOnceADayThenMovesOn()
    {
        string prefs = HostRun.NewPrefs();
        // On a fresh save the login reward page opens over the fight.
        string first = HostRun.Play(prefs, "click MenuUI/Center/SinglePlay", "click DifficultyUI/Center/Easy",
            "click LoginRewardUI/Center/Double", "click LoginRewardUI/Center/Claim");
        Assert.Contains("pages: FightUI LoginRewardUI\n", first);
        // After Double and Claim, the gold line reads 300 and never 400.
        Assert.Contains("LoginRewardUI/Center/Coin/GoldNum = 300\n", first);
        Assert.DoesNotContain("GoldNum = 400", first);

        // the first reward was claimed yesterday
        HostRun.Save(prefs, "Key_LastGotRewardDate", "i", LoginRewardUI.GetDateInt(DateTime.Now.AddDays(-1)));
        string next = HostRun.Play(prefs, "click MenuUI/Center/layout/Sign", "click LoginRewardUI/Center/Claim");
        // With the claimed date moved back a day, day 2 becomes claimable and brings the gold to
        // 450.
        Assert.Contains("LoginRewardUI/Center/Text = 第2天\n", next);
        Assert.Contains("LoginRewardUI/Center/Coin/GoldNum = 450\n", next);

        // the third day gives ball skin 1002, which the shop then equips as owned
        HostRun.Save(prefs, "Key_LastGotRewardDate", "i", LoginRewardUI.GetDateInt(DateTime.Now.AddDays(-1)));
        HostRun.Play(prefs, "click MenuUI/Center/layout/Sign", "click LoginRewardUI/Center/Claim", "click LoginRewardUI/Center/Close",
            "click MenuUI/Center/Shop", "click BallObj/Scroll View/Viewport/Content/content/00001/bg");
        // The shop saves the rewarded skin as the equipped ball.
        Assert.Equal("1002", HostRun.Pref(prefs, "NEW_BALL_SKIN_KEY"));
    }

    [Fact]
    public void NextDayGiftCountsDownThenPays500Once()
    {
        string prefs = HostRun.NewPrefs();
        // Claiming on the same day the gift is set shows a countdown tip and pays nothing.
        string today = HostRun.Play(prefs, "click MenuUI/Center/layout/NextDay", "click NextDayGiftUI/Root/BG0/Get");
        Assert.Contains("NextDayGiftUI/Root/BG0/Tip = 还有", today);
        Assert.DoesNotContain(MenuGold + "600", today);

        // The saved time is a string in the current culture's format, moved back a day.
        HostRun.Save(prefs, "key_NextDayGift_Time", "s", DateTime.Now.AddDays(-1).ToString());
        string tomorrow = HostRun.Play(prefs, "click MenuUI/Center/layout/NextDay", "click NextDayGiftUI/Root/BG0/Get",
            "click MenuUI/Center/layout/NextDay");
        Assert.Contains(MenuGold + "600\n", tomorrow);
        // Once the gift is paid, the NextDay button is gone.
        Assert.Contains("no button MenuUI/Center/layout/NextDay\n", tomorrow);
    }

    [Fact]
    public void ATypedCdKeyIsRefusedByTheSdk()
    {
        // The first confirm runs with an empty field. "ui" prints the page list, then the code is
        // typed and confirmed again.
        string output = HostRun.Play(HostRun.NewPrefs(), "click MenuUI/top_right/Setting", "click SettingUI/Center/item_cdkey/btn_cdkey",
            "click CDKeyUI/Root/BG0/btn_sure", "ui", "type CDKeyUI/Root/InputField ABC123", "click CDKeyUI/Root/BG0/btn_sure");

        string failed = "info = " + (HostRun.Chinese ? "兑换失败" : "Redemption failed") + "\n";
        // The last page list, from the "ui" command, splits the output: the failure text must
        // appear only after the typed code is confirmed.
        int typed = output.LastIndexOf("pages:");
        Assert.DoesNotContain(failed, output.Substring(0, typed));
        Assert.Contains(failed, output.Substring(typed));
    }

    [Fact]
    public void SoundAndEffectSwitchesStayAfterARestart()
    {
        string prefs = HostRun.NewPrefs();
        string output = HostRun.Play(prefs, "click MenuUI/top_right/Setting", "click SettingUI/Center/Volume", "click SettingUI/Center/Effect",
            "click SettingUI/Center/AboutUs/grid/item_email/btn_email");
        // Both switches save 0 in the prefs file.
        Assert.Equal("0", HostRun.Pref(prefs, "LOCAL_KEY_MUSIC"));
        Assert.Equal("0", HostRun.Pref(prefs, "NeedParticleKey"));
        // The email button reports the address as copied.
        Assert.Contains("info = 复制support@contact.example成功\n", output);

        // restarted muted: the switch turns the sound back on
        HostRun.Play(prefs, "click MenuUI/top_right/Setting", "click SettingUI/Center/Volume");
        // The second run starts muted from the saved value, so the same click saves 1.
        Assert.Equal("1", HostRun.Pref(prefs, "LOCAL_KEY_MUSIC"));
    }

    [Fact]
    public void RatingPays300Once()
    {
        string prefs = HostRun.NewPrefs();
        // Confirming the rating pays 300, and the Rate button is gone afterwards.
        string output = HostRun.Play(prefs, "click MenuUI/Center/layout/Rate", "click RateUI/Root/BG0/Confirm", "click MenuUI/Center/layout/Rate");

        Assert.Contains(MenuGold + "400\n", output);
        Assert.Contains("no button MenuUI/Center/layout/Rate\n", output);
    }

    [Fact]
    public void SharingPays200OnceADay()
    {
        // After each share, "away", a wait and "return" leave the game and come back. Only the
        // first share pays: the gold reaches 300 but never 500.
        string output = HostRun.Play(HostRun.NewPrefs(), "click MenuUI/Center/layout/Share",
            "click ShareUI/Root/BG0/Confirm", "away", "wait 6", "return",
            "click ShareUI/Root/BG0/Confirm", "away", "wait 6", "return");

        Assert.Contains(MenuGold + "300\n", output);
        Assert.DoesNotContain(MenuGold + "500", output);
    }

    [Fact]
    public void BackOpensTheQuitDialog()
    {
        // Quit ends the game, so the Shop click is never acted on and no ShopUI line appears.
        string output = HostRun.Play(HostRun.NewPrefs(), "back", "click QuitGameUI/Continue", "back", "click QuitGameUI/Quit",
            "click MenuUI/Center/Shop");

        // Back opens the dialog over the menu, Continue closes it, and back opens it again.
        Assert.Contains("pages: BGUI MenuUI QuitGameUI\npages: BGUI MenuUI\npages: BGUI MenuUI QuitGameUI\n", output);
        Assert.DoesNotContain("ShopUI", output);
    }

    [Fact]
    public void AHintShowsAndGoesAway()
    {
        // The rating reward shows a hint. After three seconds, the final page list holds no hint
        // item.
        string output = HostRun.Play(HostRun.NewPrefs(), "click MenuUI/Center/layout/Rate", "click RateUI/Root/BG0/Confirm", "wait 3", "ui");

        Assert.Contains("HintItem(Clone)/", output);
        Assert.Contains(" = Coin +300\n", output);
        Assert.DoesNotContain("HintItem(Clone)/", output.Substring(output.LastIndexOf("pages:")));
    }

    /// <summary>
    /// Deletes the saved progress and state of every achievement in the config before Initialize,
    /// so it starts from zero. It also gives FightManager an empty PropContainer for the freeze
    /// checks.
    /// </summary>
    private static AchieveManager FreshAchievements()
    {
        ConfigManager.Instance.Initialize();
        foreach (AchievementData data in ConfigManager.Instance.AchievementData.GetDataList())
        {
            PlayerPrefs.DeleteKey("Achieve_Progress_" + data.ID);
            PlayerPrefs.DeleteKey("Achieve_State_" + data.ID);
        }
        AchieveManager.Instance.Initialize();
        FightManager.Instance.PropContainer = new PropContainer(new GameObject("Props").transform);
        return AchieveManager.Instance;
    }

    private static AchievementInfo Info(EAchievementType type)
    {
        // Returns the first achievement of the given type, or null when none has it.
        return AchieveManager.Instance.AchieveList.Find(i => i.Data.mType == type);
    }

    private static void Done(bool done, params EAchievementType[] types)
    {
        foreach (EAchievementType type in types)
        {
            // Completed means any state other than Uncompleted, GotReward included. The type name
            // is the failure message.
            Assert.True(done == (Info(type).IsCompleted != EAchievementCompletedState.Uncompleted), type.ToString());
        }
    }

    /// <summary>
    /// Plays one round: the last hitter is set before the goal is reported.
    /// </summary>
    private static void Goal(EPlayerIndex lastHitter, EPlayerIndex scorer)
    {
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.RoundBegin);
        FightManager.Instance.SetHitIndex(lastHitter);
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.Goal, scorer);
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.RoundEnd);
    }

    private static void Match(EGameType type, uint level, int score1, int score2)
    {
        // FightStart names the game type; FightOver passes the level and both scores.
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.FightStart, type);
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.FightOver, level, score1, score2);
    }

    [Fact]
    public void AchievementsOfHitsAndGoals()
    {
        AchieveManager achieve = FreshAchievements();
        achieve.TriggerEnter(EAchievementTrigger.FightStart, EGameType.Multi);
        Goal(EPlayerIndex.Two, EPlayerIndex.One);
        // Goals in a multiplayer match are not counted.
        Assert.Equal(0, Info(EAchievementType.GoalCount).Progress);

        achieve.TriggerEnter(EAchievementTrigger.FightStart, EGameType.Single);
        achieve.TriggerEnter(EAchievementTrigger.RoundBegin);
        for (int i = 0; i < 4; i++)
        {
            FightManager.Instance.SetHitIndex(EPlayerIndex.One);
        }
        // Four hits plus the one inside Goal make a HitCount of 5, which does not yet complete
        // HitMaster.
        Goal(EPlayerIndex.One, EPlayerIndex.One);
        Done(false, EAchievementType.HitMaster, EAchievementType.LuckeyBall, EAchievementType.TragicBall, EAchievementType.FreezingGoal);
        Assert.Equal(5, Info(EAchievementType.HitCount).Progress);

        achieve.TriggerEnter(EAchievementTrigger.RoundBegin);
        for (int i = 0; i < 5; i++)
        {
            FightManager.Instance.SetHitIndex(EPlayerIndex.One);
        }
        // Five more hits in a second round complete HitMaster.
        Done(true, EAchievementType.HitMaster);

        // A goal by one player after the other player's hit completes LuckeyBall; the reverse
        // completes TragicBall.
        Goal(EPlayerIndex.Two, EPlayerIndex.One);
        Done(true, EAchievementType.LuckeyBall);
        Goal(EPlayerIndex.One, EPlayerIndex.Two);
        Done(true, EAchievementType.TragicBall);

        GameObject p2 = new GameObject("player2");
        PlayerControl control = p2.AddComponent<PlayerControl>();
        control.PlayerIndex = EPlayerIndex.Two;
        // The freeze is added to the list directly, without AddCommand, so only its presence
        // counts toward FreezingGoal.
        FightManager.Instance.PropContainer.PropCommands.Add(new PlayerFreezingCommand(control, 2f));
        Goal(EPlayerIndex.One, EPlayerIndex.One);
        Done(true, EAchievementType.FreezingGoal);
        Done(false, EAchievementType.GoalMaster);
        Goal(EPlayerIndex.One, EPlayerIndex.One);
        Goal(EPlayerIndex.One, EPlayerIndex.One);
        // Player One now has five single-match goals: after the hit rounds, LuckeyBall, the
        // freeze, and these two. GoalMaster completes only at the fifth.
        Done(true, EAchievementType.GoalMaster);
        Assert.Equal(5, Info(EAchievementType.GoalCount).Progress);
    }

    [Fact]
    public void AchievementsOfMatchResults()
    {
        FreshAchievements();
        // A multiplayer win completes nothing.
        Match(EGameType.Multi, 101, 7, 0);
        Done(false, EAchievementType.FirstBlood, EAchievementType.DefeatAI1);

        Match(EGameType.Single, 101, 7, 1);
        // A 7:1 win on level 101 completes FirstBlood, DefeatAI1 and FixedScore. Conceding one
        // goal keeps CompletelySucceed open.
        Done(true, EAchievementType.FirstBlood, EAchievementType.DefeatAI1, EAchievementType.FixedScore);
        Done(false, EAchievementType.CompletelySucceed, EAchievementType.DefeatAI4, EAchievementType.WinCount);

        Match(EGameType.Single, 104, 7, 0);
        // A 7:0 win on level 104 completes DefeatAI4 and CompletelySucceed. A stage lost 0:3
        // completes CompletelyFail.
        Done(true, EAchievementType.DefeatAI4, EAchievementType.CompletelySucceed);
        Match(EGameType.Stage, 1002, 0, 3);
        Done(true, EAchievementType.CompletelyFail);
        // The single-match wins so far leave WinCount at 0.
        Assert.Equal(0, Info(EAchievementType.WinCount).Progress);

        // A stage won 3:1 brings WinCount to 1 and completes StagePass. Two more single wins then
        // complete WinCount, DefeatAI2 and DefeatAI3.
        Match(EGameType.Stage, 1001, 3, 1);
        Assert.Equal(1, Info(EAchievementType.WinCount).Progress);
        Done(true, EAchievementType.StagePass);
        Match(EGameType.Single, 102, 7, 2);
        Match(EGameType.Single, 103, 7, 2);
        Done(true, EAchievementType.WinCount, EAchievementType.DefeatAI2, EAchievementType.DefeatAI3);
    }

    [Fact]
    public void AchievementCoinsArePaidOnceAndTheMenuIsTold()
    {
        AchieveManager achieve = FreshAchievements();
        PlayerData.Instance.Initialize();
        // Counts the notifications with id 21 sent while the test runs.
        Listener menu = new Listener(21u);
        MessageCenter.Instance.RegisterObserver(menu);

        Match(EGameType.Single, 101, 7, 3);
        // A 7:3 single win leaves two claimable awards and tells the listener once.
        Assert.Equal(2, achieve.CanGetAwardCount);
        Assert.Single(menu.Got);

        AchievementInfo first = Info(EAchievementType.FirstBlood);
        int gold = PlayerData.Instance.Gold;
        // Claiming twice pays once. The listener is told again, the claimable count drops to 1,
        // and the saved state becomes GotReward.
        achieve.GetAchieveReward(first);
        achieve.GetAchieveReward(first);
        MessageCenter.Instance.RemoveObserver(menu);

        Assert.Equal(gold + first.Data.Award_Coin, PlayerData.Instance.Gold);
        Assert.Equal(1, achieve.CanGetAwardCount);
        Assert.Equal(2, achieve.CompletedList.Count);
        Assert.Equal(2, menu.Got.Count);
        Assert.Equal((int)EAchievementCompletedState.GotReward, PlayerPrefs.GetInt("Achieve_State_" + first.ID));
    }

    // Today's reward as the page shows it, the last one claimed on the given day.
    private static string TodaysReward(uint lastClaimed, DateTime claimedOn)
    {
        PlayerPrefs.SetInt("Key_LastGotRewardID", (int)lastClaimed);
        PlayerPrefs.SetInt("Key_LastGotRewardDate", LoginRewardUI.GetDateInt(claimedOn));
        Main.GameTimeStamp = CommonFunction.DateToTimeSecond(DateTime.Now);
        UIManager.Instance.ShowGameUI(LoginRewardUI.NAME, true, OpenPackageUIEnum.Home);
        // Reads the day label from the page just shown.
        return EngineHost.FindByPath("UIRoot/Middle/LoginRewardUI/Center/Text").GetComponent<Text>().text;
    }

    [Fact]
    public void LoginRewardDays()
    {
        ConfigManager.Instance.Initialize();
        DateTime yesterday = DateTime.Now.AddDays(-1);
        // GetDateInt keeps the month and day digits and drops the year.
        Assert.Equal(1210, LoginRewardUI.GetDateInt(new DateTime(2026, 12, 10)));
        // Claimed yesterday, the label moves one past the last claimed ID's day: none gives day 1
        // and 1003 gives day 4. Claimed today, the label stays on that day.
        Assert.Equal("第1天", TodaysReward(0, yesterday));
        Assert.Equal("第4天", TodaysReward(1003, yesterday));
        Assert.Equal("第3天", TodaysReward(1003, DateTime.Now));
        // The sign button still shows after day 3 is claimed today, but not after day 7.
        Assert.True(LoginRewardUI.NeedShowLoginRewardBtn());
        Assert.Equal("第7天", TodaysReward(1007, DateTime.Now));
        Assert.False(LoginRewardUI.NeedShowLoginRewardBtn());
        Assert.Equal("第8天", TodaysReward(1007, yesterday));
        Assert.Equal("第14天", TodaysReward(1013, yesterday));

        // all fourteen claimed: nothing more to claim
        Assert.Equal("第14天", TodaysReward(1014, yesterday));
        // The tip text is enabled when no reward is left to claim.
        Assert.True(EngineHost.FindByPath("UIRoot/Middle/LoginRewardUI/Center/TextTip").GetComponent<Text>().enabled);
    }

    [Fact]
    public void ManyHintsAtOnceEachKeepTheirOwnItem()
    {
        // Six hints shown at once expire within three seconds. The two new hints then each get
        // their own item, in order.
        for (int i = 0; i < 6; i++)
        {
            HintManager.Instance.ShowHint("hint " + i);
        }
        EngineHost.Run(3f);
        HintManager.Instance.ShowHint("a");
        HintManager.Instance.ShowHint("b");
        EngineHost.Frame();

        HintItem[] shown = EngineHost.FindByPath("UIRoot/Top/HintUI").GetComponentsInChildren<HintItem>();
        Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(shown, h => h.Txt_info.text));
    }

    [Fact]
    public void SoundEffectsFollowTheirOwnSwitch()
    {
        SoundManager sound = SoundManager.Instance;
        sound.Initialize();
        EngineHost.Run(0.2f); // past the repeat interval of a sound played before
        sound.SetMusicMute(false);
        // With sound muted, playing an effect adds no AudioSource even though music is on.
        sound.SetSoundMute(true);
        int playing = sound.GetComponentsInChildren<AudioSource>().Length;
        sound.PlayerSound("goal");
        Assert.Equal(playing, sound.GetComponentsInChildren<AudioSource>().Length);

        sound.SetMusicMute(true);
        // With sound on and music off, one effect adds exactly one source.
        sound.SetSoundMute(false);
        playing = sound.GetComponentsInChildren<AudioSource>().Length;
        sound.PlayerSound("coin");
        Assert.Equal(playing + 1, sound.GetComponentsInChildren<AudioSource>().Length);
    }

    [Fact]
    public void PackEventsCarryThePlayersStateAndTime()
    {
        // Boot and SdkCalls come from ShopTests; SdkCalls returns text whose lines record the SDK
        // calls the action made.
        ShopTests.Boot();
        SkinManager.Instance.Initialize();
        string[] sdk = ShopTests.SdkCalls(() =>
        {
            CommonFunction.SendReceivePack(PackageTypeEnum.Sign, OpenPackageUIEnum.Home, false, true);
            CommonFunction.SendReceiveSuccess(PackageTypeEnum.Sign, OpenPackageUIEnum.Home, false, true);
            CommonFunction.SendClosePack(PackageTypeEnum.Sign, OpenPackageUIEnum.Home, false, true);
        }).Split('\n');

        foreach (string name in new[] { "receivePack", "receiveSuccess", "closePack" })
        {
            // Each of the three events must be logged with the current gold and a start-second
            // field.
            string sent = Array.Find(sdk, l => l.StartsWith("[sdk] CustomEventObject " + name + ","));
            Assert.Contains(";currentCoins," + PlayerData.Instance.Gold + ";currentPropBall,", sent);
            Assert.Contains(", currentStartSecond,", sent);
        }
    }

    [Fact]
    public void ShareGiftOnceADay()
    {
        // With yesterday's share and a count of 1, there is one gift today and then none. A new
        // PlayerData reads the same saved state.
        PlayerPrefs.SetString("key_shareTime", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("key_shareCount", 1);
        PlayerData player = new PlayerData();
        Assert.True(player.GetShareGift());
        Assert.False(player.GetShareGift());
        Assert.False(new PlayerData().CanGetShareGift());

        // Moving the saved time back a day again makes the gift available.
        PlayerPrefs.SetString("key_shareTime", DateTime.Now.AddDays(-1).ToString());
        Assert.True(new PlayerData().GetShareGift());
    }

    [Fact]
    public void SavedDaysReadTheSameInAnotherLanguage()
    {
        CultureInfo language = CultureInfo.CurrentCulture;
        try
        {
            PlayerPrefs.DeleteKey("key_NextDayGift_Time");
            // The share time is written in the invariant format and the next-day gift time under
            // th-TH, whose default calendar is Buddhist. Both are then read under other cultures
            // and must give the same day.
            PlayerPrefs.SetString("key_shareTime", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            PlayerData.Instance.SetNextDayGiftTime();
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.True(new PlayerData().GetShareGift());

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal(DateTime.Today, PlayerData.Instance.GetNextDayGiftTime().Date);
            Assert.False(new PlayerData().CanGetShareGift());
        }
        finally
        {
            // Restores the culture the test started with, so the tests that follow run under it.
            CultureInfo.CurrentCulture = language;
        }
    }
}
