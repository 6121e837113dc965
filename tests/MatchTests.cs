using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void MatchTimerCountsDownFromTheStartClampsAtZeroAndStops()
    {
        TestGame game = new TestGame();
        game.Get<LevelStartNotifier>().StartLevel(61f);
        CountdownTimer timer = game.Get<CountdownTimer>();
        MatchTimerDisplay display = (MatchTimerDisplay)game.Get<ITimerEvents>();

        game.Step();
        Assert.Equal(61f - TestGame.FrameTime, timer.GetRemaining(), 4);
        Assert.Equal("1:01", display.text);

        timer.SetRemaining(0.01f);
        game.Step();
        Assert.Equal(0f, timer.GetRemaining());
        Assert.Equal("0:00", display.text);

        timer.SetRemaining(5f);
        game.Step();
        Assert.Equal(5f, timer.GetRemaining());
        Assert.Equal("0:05", display.text);
    }
}
