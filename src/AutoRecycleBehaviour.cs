using UnityEngine;

/// <summary>
/// Gives its object back to its pool each time the object is disabled.
/// </summary>
internal sealed class AutoRecycleBehaviour : MonoBehaviour
{
    GameObjectPool _pool;
    int _poolId;

    public void SetPool(GameObjectPool pool, int poolId)
    {
        _pool = pool;
        _poolId = poolId;
    }

    void OnDisable()
    {
        _pool.Recycle(_poolId, gameObject);
    }
}
