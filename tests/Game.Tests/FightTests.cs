/*
 * Checks matches both through the host process and in-process. The first five facts build command
 * scripts with Goals and Commands, run them with HostRun.Play, and read the captured output, where
 * UI text appears as "path = value" lines and the open pages as "pages:" lines. InOrder requires
 * the expected lines to appear in sequence. The later facts call game classes directly: the star
 * and gold formulas and the level table, a transport gate prefab, stage unlock records, and prop
 * commands in a PropContainer, whose replace-and-restore rules they check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fight;
using Fight.Props;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Result titles follow the language HostRun.Chinese reports, so the expected text matches what
    /// the host shows on this machine.
    /// </summary>
    private static readonly string Win = HostRun.Chinese ? "胜 利" : "YOU WIN";
    private static readonly string Lose = HostRun.Chinese ? "失 败" : "YOU LOSE";

    // The ball into the upper goal scores for player 1, into the lower one for player 2; a round ends 0.9 s after a goal.
    private static IEnumerable<string> Goals(string table, string goal, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The goal is found under the cloned table prefab, so the table name picks the board:
            // the AI and two-player facts use Table_Normal, the stage facts Table_Stage.
            yield return "enter FightRoot/ball " + table + "(Clone)/" + goal;
            // Each goal is paired with this wait, so the next goal enters a fresh round; Goals(t,
            // g, 2) yields four commands.
            yield return "wait 1";
        }
    }

    /// <summary>
    /// Flattens its arguments in order into one command array. Strings are added as they are;
    /// anything else must be an IEnumerable&lt;string&gt; such as Goals, or the cast throws.
    /// </summary>
    private static string[] Commands(params object[] steps)
    {
        List<string> commands = new List<string>();
        foreach (object step in steps)
        {
            if (step is string)
            {
                commands.Add((string)step);
            }
            else
            {
                commands.AddRange((IEnumerable<string>)step);
            }
        }
        return commands.ToArray();
    }

    // Each line appears in the output after the one before; returns the output after the last.
    private static string InOrder(string output, params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            // The ordinal search starts where the previous match ended, and culture rules play no
            // part in matching the Chinese or English text.
            int found = output.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "missing, or out of order: " + line + "\n" + output);
            // Moving past the whole match means a line expected twice must be printed twice, as
            // "pages: FightUI PauseUI" is in the pause test.
            at = found + line.Length;
        }
        // The remainder lets a caller continue the sequence or check what comes after it.
        return output.Substring(at);
    }

    [Fact]
    public void OnePlayerPlaysTheAiToTheWinScoreThenAgainAndQuit()
    {
        // Player 1 scores into GoalUp, shown as ScoreDown: six goals, one conceded, then one more
        // reaches the target of 7. Restart is followed by one goal of the new match before
        // quitting.
        string output = HostRun.Play(HostRun.NewPrefs(), Commands(
            "click MenuUI/Center/SinglePlay", "click DifficultyUI/Center/Easy",
            Goals("Table_Normal", "GoalUp", 6), Goals("Table_Normal", "GoalDown", 1), Goals("Table_Normal", "GoalUp", 1),
            "click FightOverUI/Single/Restart", Goals("Table_Normal", "GoalUp", 1), "click FightUI/Pause", "click PauseUI/Quit"));

        string beforeEnd = InOrder(output, "FightUI/ScoreToWin = " + (HostRun.Chinese ? "目标:7" : "Goals:7") + "\n",
            "FightUI/ScoreDown = 1\n", "FightUI/ScoreDown = 6\n", "FightUI/ScoreUp = 1\n");
        // beforeEnd starts after "ScoreUp = 1", so the seventh goal, the win title, the reset to 0
        // on restart and the menu pages must all follow the opponent's goal, in that order.
        string afterEnd = InOrder(beforeEnd, "FightUI/ScoreDown = 7\n", "FightOverUI/Single/Title/ResultTitle = " + Win + "\n",
            "FightUI/ScoreDown = 0\n", "FightUI/ScoreDown = 1\n", "pages: BGUI MenuUI");
        // Within that remainder, no result-page line may appear before the score reaches 7.
        Assert.DoesNotContain("FightOverUI", beforeEnd.Substring(0, beforeEnd.IndexOf("FightUI/ScoreDown = 7")));
    }

    [Fact]
    public void TwoPlayersShareTheScreenAndTheTopOneWins()
    {
        // The two touches at different heights come before the match. Seven goals into GoalDown
        // score for the top player, whose count is ScoreUp.
        string output = HostRun.Play(HostRun.NewPrefs(), Commands(
            "click MenuUI/Center/MultiPlay", "touch 540 300", "touch 540 1600", "release",
            Goals("Table_Normal", "GoalDown", 7), "click FightOverUI/Multi/Continue"));

        InOrder(output, "FightUI/ScoreUp = 7\n", "FightOverUI/Multi/TipDown/TipDown = " + Lose + "\n", "FightUI/ScoreUp = 0\n");
        // TipUp is searched anywhere in the output, so the order of the two tips is not
        // constrained.
        Assert.Contains("FightOverUI/Multi/TipUp/TipUp = " + Win + "\n", output);
    }

    [Fact]
    public void StageWonSavesStarsUnlocksTheNextAndALostOneGetsALifeBack()
    {
        string prefs = HostRun.NewPrefs();
        // Stage 2 is clicked first while it is locked. Stage 1 is won 3:0 and claimed, the next
        // match is lost 0:3, NewLife is taken and one goal scored, then the menu is reopened to
        // enter stage 2.
        string output = HostRun.Play(prefs, Commands(
            "click MenuUI/Center/Stage", "click 00001/bg", "click 00000/bg",
            Goals("Table_Stage", "GoalUp", 3), "wait 2", "click StageSettlementUI/layout/Claim",
            Goals("Table_Stage", "GoalDown", 3), "wait 2", "click StageSettlementUI/layout/NewLife", "wait 1",
            Goals("Table_Stage", "GoalUp", 1), "click FightUI/Pause", "click PauseUI/Quit", "click 00001/bg"));

        // "no button" shows the locked stage cannot be clicked, and NewLife takes the opponent
        // from 3 back to 2. The last "ScoreDown = 0", after the coin lines, is the now-unlocked
        // stage 2 starting. The +60 equals GetLevelPassGoldNum(1001, 3).
        InOrder(output, "no button 00001/bg\n", "StageSettlementUI/Score = 3 : 0\n",
            "StageSettlementUI/LevelID = " + (HostRun.Chinese ? "第1关" : "STAGE 1") + "\n", "StageSettlementUI/Coin/GoldNum = +60\n",
            "FightUI/ScoreDown = 0\n", "FightUI/ScoreUp = 3\n", "StageSettlementUI/Score = 0 : 3\n",
            "FightUI/ScoreUp = 2\n", "FightUI/ScoreDown = 1\n", "MenuUI/top_right/Coin/GoldNum = 160\n",
            "LevelUI/Center/Coin/GoldNum = 160\n", "FightUI/ScoreDown = 0\n");
        // Saved lines hold key, type and value separated by tabs: stage 1001 keeps 3 stars and
        // 1002 is recorded with 0.
        string[] saved = File.ReadAllLines(prefs);
        Assert.Contains("levelstart1001\ti\t3", saved);
        Assert.Contains("levelstart1002\ti\t0", saved);
    }

    [Fact]
    public void APropOfTheStageTakesTheBallAndTheMatchGoesOn()
    {
        string output = HostRun.Play(HostRun.NewPrefs(), Commands(
            "click MenuUI/Center/Stage", "click 00000/bg", "hit FightRoot/player1 FightRoot/ball", "hit FightRoot/ball WallLeftUp",
            "enter FightRoot/ball Accelerator(Clone)", "wait 4", Goals("Table_Stage", "GoalUp", 1)));

        // Every object the script names must exist, and after the accelerator the match still
        // counts a goal.
        Assert.DoesNotContain("no object", output);
        InOrder(output, "FightUI/ScoreDown = 0\n", "FightUI/ScoreDown = 1\n");
    }

    [Fact]
    public void PauseStopsTheMatchUntilContinue()
    {
        // On a fresh save, Normal difficulty opens LoginRewardUI over the fight, so it is closed
        // before pausing. The touch and the two seconds pass while the game is paused.
        string output = HostRun.Play(HostRun.NewPrefs(), Commands(
            "click MenuUI/Center/SinglePlay", "click DifficultyUI/Center/Normal", "click LoginRewardUI/Center/Close",
            "click FightUI/Pause", "touch 540 300", "wait 2", "click PauseUI/Continue", Goals("Table_Normal", "GoalUp", 1),
            "click FightUI/Pause", "click PauseUI/Quit"));

        // Pause adds PauseUI to the stack and Continue removes it. The score moves only after
        // Continue, and Quit returns to the menu pages.
        InOrder(output, "pages: FightUI PauseUI\n", "pages: FightUI\n", "FightUI/ScoreDown = 1\n",
            "pages: FightUI PauseUI\n", "pages: BGUI MenuUI\n");
    }

    [Fact]
    public void StarsAndGoldOfAStage()
    {
        // The stars of a won stage fall with the goals conceded: 3:0 gives 3, 3:1 gives 2, and 3:2
        // and 7:6 give 1. A lost 2:3 gives 0.
        Assert.Equal(3, FightCommon.GetStarByScore(3, 0));
        Assert.Equal(2, FightCommon.GetStarByScore(3, 1));
        Assert.Equal(1, FightCommon.GetStarByScore(3, 2));
        Assert.Equal(1, FightCommon.GetStarByScore(7, 6));
        Assert.Equal(0, FightCommon.GetStarByScore(2, 3));
        // Three stars on stage 1001 pay 60 gold, and GetLevelNum turns ID 1004 into stage number
        // 4.
        Assert.Equal(60, FightCommon.GetLevelPassGoldNum(1001, 3));
        Assert.Equal(4, FightCommon.GetLevelNum(1004));

        LevelDataConfig levels = new LevelDataConfig();
        levels.Load("LevelData");
        // The highest stage ID in the LevelData table is 1004.
        Assert.Equal(1004u, levels.MaxStageID);
    }

    [Fact]
    public void TheGatesOfAStageFadeIn()
    {
        // Config must be loaded before row 7 of the prop table is read.
        ConfigManager.Instance.Initialize();
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Fight/Props/TransGateGroup");
        TransGateGroup gates = CommonFunction.InstantiateObject<TransGateGroup>(prefab, new GameObject("Props").transform);
        gates.SetData(new PropContainer(gates.transform.parent), true, 0, ConfigManager.Instance.LevelPropData.GetData(7));
        // Half a second of engine time must be enough for both gate sprites to reach full alpha.
        EngineHost.Run(0.5f);

        SpriteRenderer[] sprites = gates.GetComponentsInChildren<SpriteRenderer>();
        Assert.Equal(2, sprites.Length);
        Assert.All(sprites, s => Assert.Equal(1f, s.color.a));
    }

    [Fact]
    public void AStageIsUnlockedOnceRecorded()
    {
        // HostRun's module initializer gives the in-process tests a new PlayerPrefs file, so 9001
        // starts with no record.
        Assert.False(FightCommon.IsLevelUnlock(9001));

        LocalRecord.Level_Unlock(9001);
        LocalRecord.Level_SaveScore(9001, 2);

        // Unlocking one stage does not unlock the next ID.
        Assert.True(FightCommon.IsLevelUnlock(9001));
        Assert.False(FightCommon.IsLevelUnlock(9002));
    }

    [Fact]
    public void ABallPropReplacesTheOneOfTheSameKindAndRestores()
    {
        GameObject ball = new GameObject("ball");
        Rigidbody2D rig = ball.AddComponent<Rigidbody2D>();
        BallControl control = ball.AddComponent<BallControl>();
        rig.velocity = new Vector2(0, 2);
        PropContainer container = new PropContainer(new GameObject("Props").transform);

        // Two accelerators do not stack: the velocity goes from 2 to 4, not 8, and the list ends
        // up holding one accelerator and one scale change.
        container.AddCommand(new AcceleratorCommand(control, 2f, 5f));
        container.AddCommand(new AcceleratorCommand(control, 2f, 5f));
        container.AddCommand(new ScaleChangeCommand(control, 1.5f, 5f));

        Assert.Equal(2, container.PropCommands.Count);
        Assert.Equal(4f, rig.velocity.y, 3);
        Assert.Equal(1.5f, ball.transform.localScale.x, 3);

        // Clearing undoes each remaining command, restoring speed 2 and scale 1.
        container.ClearCommand();

        Assert.Empty(container.PropCommands);
        Assert.Equal(2f, rig.velocity.y, 3);
        Assert.Equal(1f, ball.transform.localScale.x, 3);
    }

    [Fact]
    public void ShrinkingAPaddleNeitherEndsNorCountsAsAFreeze()
    {
        // PlayerControl is added only after the body, the collider and a child named Freezing are
        // in place, and one Frame runs its start-up before any command is applied.
        GameObject paddle = new GameObject("player2");
        paddle.AddComponent<Rigidbody2D>();
        paddle.AddComponent<CircleCollider2D>();
        new GameObject("Freezing").AddComponent<SpriteRenderer>().transform.SetParent(paddle.transform);
        PlayerControl player = paddle.AddComponent<PlayerControl>();
        player.PlayerIndex = EPlayerIndex.Two;
        EngineHost.Frame();
        PropContainer container = new PropContainer(new GameObject("Props").transform);

        // The second scale change replaces the first, so the scale is 0.8 and the list holds the
        // freeze plus one scale change. The freeze state survives the replacement.
        container.AddCommand(new PlayerFreezingCommand(player, 5f));
        container.AddCommand(new PlayerScaleChangeCommand(player, 5f, 0.5f));
        container.AddCommand(new PlayerScaleChangeCommand(player, 5f, 0.8f));

        Assert.Equal(2, container.PropCommands.Count);
        Assert.True(container.IsPlayer2Freezing());
        Assert.Equal(EPlayerBlockState.Freezing, player.PlayerBlockState);
        Assert.Equal(0.8f, paddle.transform.localScale.x, 3);

        // Clearing ends the freeze and restores scale 1.
        container.ClearCommand();

        Assert.False(container.IsPlayer2Freezing());
        Assert.Equal(EPlayerBlockState.None, player.PlayerBlockState);
        Assert.Equal(1f, paddle.transform.localScale.x, 3);
    }
}
