using System;

namespace Simulation
{
    /// <summary>
    /// The nano beam's damage to enemy cubes and healing of ally cubes, in points per second.
    /// </summary>
    [Serializable]
    public struct BeamStats
    {
        public int damagePerSecond;
        public int healPerSecond;
    }
}
