/*
 * Runs world-switch components in priority order at two moments. Components with FadeIn false run
 * when the dispatcher signals that the world is switching, and those with FadeIn true run after it
 * reports the switch done. Add and Remove pick the queue by that flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework.ES;
using UnityEngine;

internal sealed class WorldSwitchEngine : IEngine
{
  private List<IRunOnWorldSwitching> _initialManagerQueue;
  private List<IRunOnWorldSwitching> _finalManagerQueue;

  public WorldSwitchEngine(IDispatchWorldSwitching dispatcher)
  {
    _initialManagerQueue = new List<IRunOnWorldSwitching>();
    _finalManagerQueue = new List<IRunOnWorldSwitching>();
    // The enumerator is built here over the list itself, so components added later still run when
    // it is stepped.
    dispatcher.OnWorldIsSwitching.Add(RunByPriority(_initialManagerQueue, PlayerSetupService.defaultFadeIn));
    dispatcher.OnWorldJustSwitched += new Action<bool>(OnWorldSwitchCompleteListener_onWorldJustSwitched);
  }

  public Type[] AcceptedComponents()
  {
    return new Type[1]{ typeof (IRunOnWorldSwitching) };
  }

  public void Add(IComponent component)
  {
    if (!(component as IRunOnWorldSwitching).FadeIn)
      _initialManagerQueue.Add(component as IRunOnWorldSwitching);
    else
      _finalManagerQueue.Add(component as IRunOnWorldSwitching);
  }

  public void Remove(IComponent component)
  {
    if (!(component as IRunOnWorldSwitching).FadeIn)
      _initialManagerQueue.Remove(component as IRunOnWorldSwitching);
    else
      _finalManagerQueue.Remove(component as IRunOnWorldSwitching);
  }

  private void OnWorldSwitchCompleteListener_onWorldJustSwitched(bool fadeIn)
  {
    TaskRunner.Instance.Run(RunByPriority(_finalManagerQueue, fadeIn));
  }

  /// <summary>
  /// Walks every integer priority from the smallest to the largest present, running all components
  /// at that priority in list order and then waiting for the longest of their durations. Example:
  /// priority 0 with 0.5 s and 1 s, and priority 2 with 0.3 s, run both at 0, wait 1 s, skip the
  /// empty 1, run 2 and wait 0.3 s.
  /// </summary>
  private IEnumerator RunByPriority(List<IRunOnWorldSwitching> components, bool fadeIn)
  {
    int smallestPriority = 0;
    int largestPriority = 0;
    if (components.Count > 0)
      smallestPriority = largestPriority = components[0].Priority;
    foreach (IRunOnWorldSwitching component in components)
    {
      smallestPriority = Mathf.Min(component.Priority, smallestPriority);
      largestPriority = Mathf.Max(component.Priority, largestPriority);
    }
    for (int priority = smallestPriority; priority <= largestPriority; ++priority)
    {
      float duration = 0.0f;
      foreach (IRunOnWorldSwitching component in components)
      {
        if (component.Priority == priority)
        {
          duration = Mathf.Max(component.Duration, duration);
          component.Execute(fadeIn);
        }
      }
      if (duration > 0.0f)
        yield return new WaitForSeconds(duration);
    }
  }
}
