/// <summary>
/// Pairs a text with a duration.
/// </summary>
internal sealed class TimedMessage
{
	public string Text;

	public float Duration;

	public TimedMessage(string text, float duration)
	{
		this.Text = text;
		this.Duration = duration;
	}
}
