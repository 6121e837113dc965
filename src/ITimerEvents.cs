/// <summary>
/// Hears the match timer's remaining time on every tick.
/// </summary>
internal interface ITimerEvents
{
    void OnTimeChanged(float remaining);
}
