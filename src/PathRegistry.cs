using System.Collections.Generic;
using Simulation;

/// <summary>
/// Keeps the AI paths of the level as they register.
/// </summary>
internal sealed class PathRegistry
{
    readonly List<PathController> _paths = new List<PathController>();

    public IList<PathController> paths { get { return _paths.AsReadOnly(); } }

    public void addAPath(PathController path)
    {
        _paths.Add(path);
    }
}
