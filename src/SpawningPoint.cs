using Svelto.IoC;
using UnityEngine;

/// <summary>
/// A spawn point placed in a level; it adds itself to the spawn points of its level on Start.
/// </summary>
internal sealed class SpawningPoint : MonoBehaviour
{
    public int levelId;

    [Inject] internal SpawnPointService SpawnPoints { private get; set; }

    void Start()
    {
        SpawnPoints.AddSpawnPoint(levelId, this);
    }
}
