using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cubes of a machine by grid position; listeners hear of each cube created and removed.
/// </summary>
internal sealed class EntityRegistry
{
    readonly Dictionary<Byte3, CubeEntity> _cubes = new Dictionary<Byte3, CubeEntity>();
    Action<Byte3, CubeEntity> _onCubeCreated;
    Action<Byte3, CubeEntity> _onCubeRemoved;

    public void AddCubeCreatedListener(Action<Byte3, CubeEntity> listener)
    {
        _onCubeCreated += listener;
    }

    public void RemoveCubeCreatedListener(Action<Byte3, CubeEntity> listener)
    {
        _onCubeCreated -= listener;
    }

    public void AddCubeRemovedListener(Action<Byte3, CubeEntity> listener)
    {
        _onCubeRemoved += listener;
    }

    public void RemoveCubeRemovedListener(Action<Byte3, CubeEntity> listener)
    {
        _onCubeRemoved -= listener;
    }

    /// <summary>Adds a cube at its grid position and tells the created listeners.</summary>
    public void AddCube(CubeEntity cube)
    {
        _cubes[cube.GetPosition()] = cube;
        if (_onCubeCreated != null)
            _onCubeCreated(cube.GetPosition(), cube);
    }

    /// <summary>Removes the cube at a grid position and tells the removed listeners.</summary>
    public void RemoveCube(Byte3 position)
    {
        CubeEntity cube = _cubes[position];
        _cubes.Remove(position);
        if (_onCubeRemoved != null)
            _onCubeRemoved(position, cube);
    }

    /// <summary>The cube at a grid position, or null.</summary>
    public CubeEntity GetCube(Byte3 position)
    {
        CubeEntity cube;
        _cubes.TryGetValue(position, out cube);
        return cube;
    }

    /// <summary>The object of the cube at a grid position, or null.</summary>
    public GameObject GetCubeObject(Byte3 position)
    {
        CubeEntity cube = GetCube(position);
        return cube == null ? null : cube.GetView();
    }

    public ICollection<CubeEntity> GetAllCubes()
    {
        return _cubes.Values;
    }
}
