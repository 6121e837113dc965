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
    public void ici(Action onCaptured)
    {
        _onCaptured += onCaptured;
    }

    /// <summary>The progress, in sections.</summary>
    public float ick()
    {
        return _progress;
    }

    /// <summary>The number of sections.</summary>
    public float icl()
    {
        return SectionCount;
    }

    /// <summary>Whether the base is captured.</summary>
    public bool icm()
    {
        return _progress >= SectionCount;
    }

    /// <summary>Adds capture progress; reaching the last section captures the base.</summary>
    public void icn(float amount)
    {
        if (icm())
            return;
        _progress = Mathf.Min(_progress + amount, SectionCount);
        if (icm() && _onCaptured != null)
            _onCaptured();
    }

    /// <summary>Decays the progress of the section under way.</summary>
    public void ico(float amount)
    {
        _progress = Mathf.Max(Mathf.FloorToInt(_progress), _progress - amount);
    }

    /// <summary>Resets the section under way.</summary>
    public void icp()
    {
        _progress = Mathf.FloorToInt(_progress);
    }
}
