using System.Collections.Generic;

/// <summary>
/// The damage (or heal) that a shot does to the cubes of one machine.
/// </summary>
internal sealed class DamageBatch
{
    public readonly Dictionary<CubeHandle, int> damagedCubes = new Dictionary<CubeHandle, int>();
}
