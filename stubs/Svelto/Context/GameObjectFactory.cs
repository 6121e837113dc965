// Stand-in for Svelto.Context's GameObjectFactory: instantiates prefabs; the context injects their behaviours.
using Svelto.Factories;
using UnityEngine;

namespace Svelto.Context
{
    public class GameObjectFactory : IGameObjectFactory
    {
        public GameObject Build(GameObject prefab)
        {
            return Object.Instantiate(prefab);
        }
    }
}
