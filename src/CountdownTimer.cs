/*
 * Counts a float time down toward zero on each tick while started, and reports the remaining time
 * to the injected timer events on every tick, whether or not it is running.
 */
using Svelto.IoC;

internal sealed class CountdownTimer : Framework.Tick.ITickable
{
    private float _remaining;
    private bool _running;
    private ITimerEvents _timerEvents;

    [Inject]
    internal ITimerEvents TimerEvents
    {
        private get
        {
            return _timerEvents;
        }
        set
        {
            _timerEvents = value;
        }
    }

    public void Start()
    {
        _running = true;
    }

    public void Stop()
    {
        _running = false;
    }

    public void SetRemaining(float remaining)
    {
        _remaining = remaining;
    }

    public float GetRemaining()
    {
        return _remaining;
    }

    public void Tick(float deltaTime)
    {
        // A stopped timer, or one already at zero, isn't decremented. With 0.5 left and a 0.7
        // delta the value drops to -0.2, is clamped to 0, and the timer stops.
        if (_running && _remaining > 0f)
        {
            _remaining -= deltaTime;
            if (_remaining <= 0f)
            {
                _remaining = 0f;
                Stop();
            }
        }
        TimerEvents.OnTimeChanged(_remaining);
    }
}
