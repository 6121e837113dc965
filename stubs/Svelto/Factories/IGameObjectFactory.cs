// Stand-in for Svelto.Factories' IGameObjectFactory: builds objects from prefabs.
using UnityEngine;

namespace Svelto.Factories
{
    public interface IGameObjectFactory
    {
        /// <summary>A new copy of the prefab in the scene.</summary>
        GameObject Build(GameObject prefab);
    }
}
