using System;
using Svelto.IoC;

/// <summary>
/// Where the match starts: sets and starts the match countdown, then calls the level-start listeners.
/// </summary>
internal sealed class LevelStartNotifier
{
    Action _onLevelStarted;
    bool _started;

    [Inject] internal CountdownTimer Timer { private get; set; }

    /// <summary>Adds a level-start listener; one added after the start is called at once.</summary>
    public void AddLevelStartedListener(Action onLevelStarted)
    {
        if (_started)
        {
            onLevelStarted();
            return;
        }
        _onLevelStarted += onLevelStarted;
    }

    /// <summary>Starts the match with its duration in seconds.</summary>
    public void StartLevel(float matchDuration)
    {
        Timer.SetRemaining(matchDuration);
        Timer.Start();
        _started = true;
        if (_onLevelStarted != null)
            _onLevelStarted();
        _onLevelStarted = null;
    }
}
