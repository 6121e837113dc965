/// <summary>
/// Turns the assigned blur effect on or off, and does nothing when none is set.
/// </summary>
internal sealed class BlurEffectToggle
{
	public InterfaceBlurEffect blurEffect;

	public void SetBlurEnabled(bool enabled)
	{
		if (this.blurEffect != null)
		{
			this.blurEffect.EnableEffects(enabled);
		}
	}
}
