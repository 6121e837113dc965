using UnityEngine;

/// <summary>
/// A cube in a machine's registry: its handle and its object in the scene, if it has one.
/// </summary>
internal sealed class CubeEntity
{
    readonly CubeHandle _handle;
    readonly GameObject _view;

    public CubeEntity(CubeHandle handle, GameObject view)
    {
        _handle = handle;
        _view = view;
    }

    public CubeHandle GetHandle()
    {
        return _handle;
    }

    /// <summary>The cube's object, or null.</summary>
    public GameObject GetView()
    {
        return _view;
    }

    public Byte3 GetPosition()
    {
        return _handle.position;
    }
}
