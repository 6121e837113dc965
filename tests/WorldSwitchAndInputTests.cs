/*
 * Tests inject probe components into the context's container, then run a command or set input and
 * step frames of 1/30 s. They check the order and timing through Time.time recorded at each call.
 * The second test checks that a nonzero movement axis updates AnalyticsLogger's active time and a
 * zero axis leaves it.
 */
using Framework.ES;
using UnityEngine;
using Xunit;

public class WorldSwitchAndInputTests
{
    sealed class SwitchProbe : IRunOnWorldSwitching, IComponent
    {
        public bool FadeIn { get; set; }
        public int Priority { get; set; }
        public float Duration { get; set; }
        public float executedAt = -1f;
        public bool fadedIn;

        public void Execute(bool fadeIn)
        {
            executedAt = Time.time;
            fadedIn = fadeIn;
        }
    }

    [Fact]
    public void SwitchRunsGroupsByPriorityThenFadeInAfterTheSwitch()
    {
        TestGame game = new TestGame();
        SwitchProbe first = new SwitchProbe { Priority = 0, Duration = 0.5f };
        SwitchProbe second = new SwitchProbe { Priority = 1, Duration = 0.2f };
        SwitchProbe fadeIn = new SwitchProbe { FadeIn = true, Priority = 0 };
        // Injection order differs from priority order, so the assertions cannot pass on
        // registration order alone.
        game.context.container.Inject(second);
        game.context.container.Inject(fadeIn);
        game.context.container.Inject(first);

        game.Get<TeleportCommand>().Execute();
        // 40 frames at 1/30 s is about 1.33 s, enough to cover the 0.5 s and 0.2 s durations.
        game.Step(40);

        Assert.False(first.fadedIn);
        // The 1e-4 margin absorbs float error in the accumulated frame time; second must start at
        // least first's 0.5 s Duration after it.
        Assert.True(second.executedAt - first.executedAt >= 0.5f - 1e-4f);
        Assert.True(fadeIn.executedAt - second.executedAt >= 0.2f - 1e-4f);
        Assert.True(fadeIn.fadedIn);
    }

    [Fact]
    public void MovementAxesReportThePlayerActiveAndZeroAxesNothing()
    {
        TestGame game = new TestGame();
        Input.SetAxis("Horizontal", -1f);
        game.Step();
        float active = Time.time;
        Assert.Equal(active, AnalyticsLogger.lastPlayerActiveTime);

        // A zero axis must not refresh the timestamp, so it still equals the earlier frame's time.
        Input.SetAxis("Horizontal", 0f);
        game.Step();
        Assert.Equal(active, AnalyticsLogger.lastPlayerActiveTime);
    }
}
