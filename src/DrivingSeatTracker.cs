/*
 * Keeps a list of driving seat cube handles in step with the entity registry and returns the scene
 * transform of the first one. On framework start it subscribes to cube creation and removal, then
 * registers cubes already present; on shutdown it unsubscribes.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class DrivingSeatTracker : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
  private List<CubeHandle> _drivingSeatCubes = new List<CubeHandle>();
  private EntityRegistry _registry;

  [Inject]
  internal EntityRegistry Registry
  {
    private get { return _registry; }
    set { _registry = value; }
  }

  public void OnFrameworkInitialized()
  {
    // Listeners are added before the existing cubes are scanned, so a cube created after the scan
    // is still caught.
    Registry.AddCubeCreatedListener(new Action<Byte3, CubeEntity>(OnCubeCreated));
    Registry.AddCubeRemovedListener(new Action<Byte3, CubeEntity>(OnCubeRemoved));
    RegisterExistingCubes();
  }

  public void OnFrameworkDestroyed()
  {
    // Delegates built from the same method and instance compare equal, so these removals match the
    // delegates added at startup.
    Registry.RemoveCubeCreatedListener(new Action<Byte3, CubeEntity>(OnCubeCreated));
    Registry.RemoveCubeRemovedListener(new Action<Byte3, CubeEntity>(OnCubeRemoved));
  }

  public Transform FindDrivingSeatTransform()
  {
    _drivingSeatCubes.RemoveAll(cube => cube == null);
    if (_drivingSeatCubes.Count <= 0 || Registry.GetCubeObject(_drivingSeatCubes[0].position) == null)
      return null;
    return Registry.GetCubeObject(_drivingSeatCubes[0].position).transform;
  }

  private void OnCubeCreated(Byte3 position, CubeEntity cube)
  {
    // Handles are added with no duplicate check, and Remove drops only one occurrence.
    if (cube.GetHandle().GetDefinition().cubeType != CubeTypeID.DrivingSeatCubeID)
      return;
    _drivingSeatCubes.Add(cube.GetHandle());
  }

  private void OnCubeRemoved(Byte3 position, CubeEntity cube)
  {
    if (cube.GetHandle().GetDefinition().cubeType != CubeTypeID.DrivingSeatCubeID || !_drivingSeatCubes.Contains(cube.GetHandle()))
      return;
    _drivingSeatCubes.Remove(cube.GetHandle());
  }

  private void RegisterExistingCubes()
  {
    ICollection<CubeEntity> cubes = Registry.GetAllCubes();
    foreach (CubeEntity cube in cubes)
    {
      if (cube.GetView() != null)
        OnCubeCreated(cube.GetPosition(), cube);
    }
  }
}
