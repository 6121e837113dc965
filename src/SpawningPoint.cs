using Svelto.IoC;
using UnityEngine;

/// <summary>
/// A spawn point placed under a level's object; it adds itself to the spawn points of that level on Start.
/// </summary>
internal sealed class SpawningPoint : MonoBehaviour
{
    [Inject] internal SpawnPointService SpawnPoints { private get; set; }

    void Start()
    {
        SpawnPoints.AddSpawnPoint(GetComponentInParent<LevelEntry>().Id, this);
    }
}
