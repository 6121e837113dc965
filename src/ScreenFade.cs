using Framework.ES;
using UnityEngine;

/// <summary>
/// The screen fade a world switch runs: out to black while switching, or in from black after it.
/// </summary>
internal sealed class ScreenFade : IRunOnWorldSwitching, IComponent
{
    const float FadeTime = 0.5f;

    readonly bool _fadeIn;
    float _from;
    float _to;
    float _start;

    public ScreenFade(bool fadeIn)
    {
        _fadeIn = fadeIn;
    }

    public bool FadeIn { get { return _fadeIn; } }
    public int Priority { get { return 0; } }
    public float Duration { get { return FadeTime; } }

    /// <summary>How dark the screen is: 0 clear, 1 black.</summary>
    public float alpha { get { return Mathf.Lerp(_from, _to, (Time.time - _start) / FadeTime); } }

    public void Execute(bool fadeIn)
    {
        _from = fadeIn ? 1f : 0f;
        _to = 1f - _from;
        _start = Time.time;
    }
}
