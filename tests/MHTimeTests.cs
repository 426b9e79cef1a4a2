using System;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MHTimeTests
{
    public MHTimeTests()
    {
        Engine.Reset();
        MHTime.bIsAppPaused = false;
    }

    [Fact]
    public void FormatsAndSplitsMilliseconds()
    {
        // 125430 ms is 2 min 5.43 s, shown as 02:05:43; 3725000 ms is 1 h 2 min 5 s, split as 1,
        // 2, 5.
        Assert.Equal("02:05:43", MHTime.DisplayTime(125430));
        Assert.Equal(new[] { 1, 2, 5 }, MHTime.ChangeTimeArray(3725000));
        long ticks = MHTime.Ticks();
        Assert.InRange(ticks, 0, 99999999);
    }

    [Fact]
    public void ClockFollowsGameTime()
    {
        MHTime time = MHTime.Instance;
        DateTime before = DateTime.UtcNow;
        time.StartA();
        // 90 frames of 1/60 s give 1.5 s of game time; the range leaves room for the real time the
        // test itself takes.
        for (int i = 0; i < 90; i++)
            Engine.Frame(1f / 60);
        TimeSpan advanced = time.GetTime() - before;
        Assert.InRange(advanced.TotalSeconds, 1.49, 1.6);
    }

    [Fact]
    public void CountsUpAndDownUntilTheSpan()
    {
        MHTime time = MHTime.Instance;
        time.StartA();
        TimeSpan span = TimeSpan.Zero;
        // Right after CountSet, an Up count lies within 0 to 1 s and a Down count within 9 to 10
        // s, and both report true while inside the span.
        time.CountSet(0, 0, 0, 10);
        Assert.True(time.Count(ref span, MHTime.ECountType.Up));
        Assert.InRange(span.TotalSeconds, 0, 1);
        Assert.True(time.Count(ref span, MHTime.ECountType.Down));
        Assert.InRange(span.TotalSeconds, 9, 10);
        Assert.True(time.Count(MHTime.ECountType.Up));

        // With a zero span, Down reports false at once, with or without the span argument.
        time.CountSet(0, 0, 0, 0);
        Assert.False(time.Count(ref span, MHTime.ECountType.Down));
        Assert.False(time.Count(MHTime.ECountType.Down));
    }

    [Fact]
    public void PauseHoldsTheCount()
    {
        MHTime time = MHTime.Instance;
        time.StartA();
        TimeSpan first = TimeSpan.Zero, second = TimeSpan.Zero;
        time.CountSet(0, 0, 0, 10);
        // While paused, two counts 30 ms apart give the same span; after unpausing, the span grows
        // again.
        MHTime.bIsAppPaused = true;
        time.Count(ref first, MHTime.ECountType.Up);
        Thread.Sleep(30);
        Assert.True(time.Count(ref second, MHTime.ECountType.Up));
        Assert.Equal(first, second);

        MHTime.bIsAppPaused = false;
        Thread.Sleep(30);
        time.Count(ref second, MHTime.ECountType.Up);
        Assert.True(second > first);
    }

    [Fact]
    public void StopwatchRestartsAndStops()
    {
        MHTime time = MHTime.Instance;
        time.StartA();
        time.ReStartCount();
        Thread.Sleep(30);
        time.StopCount();
        float elapsed = time.GetStopWatchElapsed();
        // The check uses 25 rather than 30 to allow for timer slack; after StopCount the value
        // stays frozen through the second sleep, and ReStartCount starts it again from below.
        Assert.True(elapsed >= 25);
        Thread.Sleep(30);
        Assert.Equal(elapsed, time.GetStopWatchElapsed());
        time.ReStartCount();
        Assert.True(time.GetStopWatchElapsed() < elapsed);
    }
}
