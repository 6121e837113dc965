/*
 * Plain state for a timed interpolation between two positions, with progress given as elapsed time
 * over duration.
 */
using UnityEngine;

internal sealed class InterpolationState
{
  public bool isReady;
  public bool isPaused;
  public bool isComplete;
  public bool isLooping;
  public int stepCount;
  public Vector3 startPosition;
  public Vector3 targetPosition;
  public float elapsedTime;
  public float duration = 1f;

  public float GetProgress()
  {
    return elapsedTime / duration;
  }
}
