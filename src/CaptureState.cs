using System;
using UnityEngine;

/// <summary>
/// A team base's capture progress, counted in sections; a finished section is kept, and filling the
/// last one captures the base.
/// </summary>
internal sealed class CaptureState
{
    const int SectionCount = 4;

    float _progress;
    Action _onCaptured;

    /// <summary>Adds a listener called when the base is captured.</summary>
    public void AddCapturedListener(Action onCaptured)
    {
        _onCaptured += onCaptured;
    }

    /// <summary>The progress, in sections.</summary>
    public float GetProgress()
    {
        return _progress;
    }

    /// <summary>The number of sections.</summary>
    public float GetSectionCount()
    {
        return SectionCount;
    }

    /// <summary>Whether the base is captured.</summary>
    public bool IsCaptured()
    {
        return _progress >= SectionCount;
    }

    /// <summary>Adds capture progress; reaching the last section captures the base.</summary>
    public void AddProgress(float amount)
    {
        if (IsCaptured())
            return;
        _progress = Mathf.Min(_progress + amount, SectionCount);
        if (IsCaptured() && _onCaptured != null)
            _onCaptured();
    }

    /// <summary>Decays the progress of the section under way.</summary>
    public void Decay(float amount)
    {
        _progress = Mathf.Max(Mathf.FloorToInt(_progress), _progress - amount);
    }

    /// <summary>Resets the section under way.</summary>
    public void ResetSection()
    {
        _progress = Mathf.FloorToInt(_progress);
    }
}
