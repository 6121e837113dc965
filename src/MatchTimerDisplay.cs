/// <summary>
/// The match timer's display: shows the remaining time as minutes and seconds.
/// </summary>
internal sealed class MatchTimerDisplay : ITimerEvents
{
    public string text { get; private set; }

    public void OnTimeChanged(float remaining)
    {
        int seconds = UnityEngine.Mathf.CeilToInt(remaining);
        text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }
}
