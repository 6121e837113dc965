using System;
using System.Collections.Generic;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Pools of prebuilt effect objects by pool id; objects come back to their pool when they are recycled.
/// </summary>
internal sealed class GameObjectPool
{
    readonly Dictionary<int, Stack<GameObject>> _pools = new Dictionary<int, Stack<GameObject>>();

    [Inject] internal IGameObjectFactory ObjectFactory { private get; set; }

    /// <summary>Builds count copies of the named prefab into pool poolId, each set up by onCreate.</summary>
    public void Preallocate(string prefabName, int poolId, int count, Action<GameObject> onCreate)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject obj = ObjectFactory.Build(Prefabs.Effect(prefabName));
            onCreate(obj);
            Recycle(poolId, obj);
        }
    }

    /// <summary>Puts an object back into pool poolId.</summary>
    public void Recycle(int poolId, GameObject obj)
    {
        Stack<GameObject> pool;
        if (!_pools.TryGetValue(poolId, out pool))
            _pools[poolId] = pool = new Stack<GameObject>();
        pool.Push(obj);
    }
}
