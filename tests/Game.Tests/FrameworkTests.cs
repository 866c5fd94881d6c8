/*
 * Timer tests count callback runs after a given number of EngineHost frames; Tick and _calls
 * provide a method group that RemoveTimer must match when it is passed again. The message test
 * registers Listener objects and reads what each received. The config test parses tab-separated
 * text into the private Row and Table types.
 */
using System;
using System.Collections.Generic;
using Assets.Config;
using UnityEngine;
using Xunit;

// Rules of the framework: the scheduler, the message centre and the config tables.
public class FrameworkTests
{
    /// <summary>
    /// xUnit makes a new class instance for each fact, so the count starts at zero every time.
    /// </summary>
    private int _calls;

    private void Tick()
    {
        _calls++;
    }

    private static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineHost.Frame();
        }
    }

    [Fact]
    public void TimersRunOnUnscaledTimeWhilePaused()
    {
        int fired = 0;
        // Scaled time stops at zero. The finally block restores it because Time is shared by every
        // later test.
        Time.timeScale = 0;
        try
        {
            Scheduler.Instance.AddTimer(0.1f, false, () => fired++);
            Frames(3);
            Assert.Equal(0, fired);
            // With game time paused, the 0.1 s timer fires somewhere between the third and the
            // ninth frame.
            Frames(6);
            Assert.Equal(1, fired);
            // The timer does not repeat, so it never fires again.
            Frames(12);
            Assert.Equal(1, fired);
        }
        finally
        {
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void RemoveTimerMatchesAMethodGroupPassedAgain()
    {
        Scheduler.Instance.AddTimer(0.05f, false, Tick);
        Scheduler.Instance.AddTimer(0.05f, false, Tick);
        Frames(6);
        // The second add of the same callback replaces the first, giving one call, not two.
        Assert.Equal(1, _calls);

        Scheduler.Instance.AddTimer(0.05f, false, Tick);
        // A new delegate from the same method group compares equal, so this removes the pending
        // timer.
        Scheduler.Instance.RemoveTimer(Tick);
        Frames(6);
        Assert.Equal(1, _calls);

        // AddFrame counts frames: there is no call after one frame and one call after two.
        Scheduler.Instance.AddFrame(2, false, Tick);
        Frames(1);
        Assert.Equal(1, _calls);
        Frames(1);
        Assert.Equal(2, _calls);
    }

    [Fact]
    public void CallbacksMayRemoveTimersWhileTheSchedulerRuns()
    {
        int loops = 0;
        int other = 0;
        Action otherCallback = () => other++;
        Action loop = null;
        // loop is declared before it is assigned so the lambda can refer to itself when it removes
        // its own timer.
        loop = () =>
        {
            loops++;
            // Both timers fall due together. loop was added first, so removing otherCallback in
            // the same pass keeps it from ever running.
            Scheduler.Instance.RemoveTimer(otherCallback);
            if (loops == 3)
            {
                // Removing a repeating timer from inside its own callback stops it at three runs
                // out of thirty frames.
                Scheduler.Instance.RemoveTimer(loop);
            }
        };
        Scheduler.Instance.AddTimer(0.05f, true, loop);
        Scheduler.Instance.AddTimer(0.05f, false, otherCallback);
        Frames(30);
        Assert.Equal(3, loops);
        Assert.Equal(0, other);
    }

    [Fact]
    public void MessagesShareOneIdSpace()
    {
        Listener gold = new Listener((uint)MessageID.UpdateGold);
        Listener wood = new Listener((uint)ENotifyDefine.RefreshWoodNum);
        Listener fight = new Listener((uint)ENotifyDefine.FightOver);
        // The listener with a null id list and the listener removed before any send must receive
        // nothing.
        Listener none = new Listener(null);
        Listener gone = new Listener(17);
        Listener[] all = { gold, wood, fight, none, gone };
        MessageCenter center = MessageCenter.Instance;
        foreach (Listener l in all)
        {
            center.RegisterObserver(l);
        }
        center.RemoveObserver(gone);
        try
        {
            // Of these two sends, each of gold, wood and fight must get exactly one.
            center.SendNotification(17);
            center.SendNotification(EMessage.Goal, "scorer");
            Assert.Single(gold.Got);
            Assert.Single(wood.Got);
            Assert.Empty(gone.Got);
            Assert.Single(fight.Got);
            Assert.Equal("scorer", fight.Got[0][0]);
        }
        finally
        {
            foreach (Listener l in all)
            {
                center.RemoveObserver(l);
            }
        }
    }

    /// <summary>
    /// Row has a public, a private, a byte, a float and a NonSerialized field, so filling by column
    /// name can be checked for each kind.
    /// </summary>
    private class Row : ConfigDataBase
    {
        public uint ID;
        private string Hidden;
        public byte Kind;
        public float Speed;
        [NonSerialized]
        public string Seen;

        public override uint Key()
        {
            return ID;
        }

        /// <summary>
        /// Runs after the fields are filled; an empty Hidden cell gives "!".
        /// </summary>
        public override void DeserializeMember()
        {
            Seen = Hidden + "!";
        }
    }

    private class Table : ConfigBase<Row>
    {
    }

    [Fact]
    public void TablesFillFieldsByNameInKeyOrder()
    {
        Table table = new Table();
        // The columns are out of field order and the rows out of key order. Lines end in CRLF, and
        // the second row leaves Hidden and Speed empty.
        table.Parse("ID\tKind\tHidden\tSpeed\r\n1002\t2\tb\t1.5\r\n1001\t3\t\t\r\n");

        List<Row> list = table.GetDataList();
        // The list comes back sorted by Key.
        Assert.Equal(new uint[] { 1001, 1002 }, list.ConvertAll(r => r.ID));
        Assert.Equal("b!", list[1].Seen);
        Assert.Equal("!", list[0].Seen);
        Assert.Equal(2, list[1].Kind);
        Assert.Equal(3, list[0].Kind);
        Assert.Equal(1.5f, list[1].Speed);

        // Removing from the returned list leaves the table's count at 2.
        list.RemoveAt(0);
        Assert.Equal(2, table.GetDataList().Count);
        Assert.Same(list[0], table.GetData(1002));
        // An unknown key gives null.
        Assert.Null(table.GetData(7));
    }
}
