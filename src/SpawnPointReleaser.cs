/*
 * Command that picks a spawn point for a player who hit a trigger and broadcasts it. SetParameter
 * stores the TriggerEventData, and Execute queues work on the injected HudController. That work
 * resolves the level id from the trigger's level name, takes the next spawn index and marks it
 * used. It then broadcasts FreeSpawnPoint with a SpawnRequest built from that point's position and
 * rotation.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class SpawnPointReleaser : Command, ICommand
{
    private TriggerEventData triggerData;
    private SpawnPointService spawnPointService;

    private HudController taskRunner;

    private EventBus eventBus;

    public SpawnPointReleaser()
    {}

    [Inject] public SpawnPointService SpawnPointService
    {
        private get
        {
            return spawnPointService;
        }

        set
        {
            spawnPointService = value;
        }
    }

    [Inject] public HudController TaskRunner
    {
        private get
        {
            return taskRunner;
        }

        set
        {
            taskRunner = value;
        }
    }

    [Inject] public EventBus EventBus
    {
        private get
        {
            return eventBus;
        }

        set
        {
            eventBus = value;
        }
    }

    public Command SetParameter<T>(T parameter)
    {
        // A parameter that is not TriggerEventData leaves triggerData null, and the queued work
        // then throws when it reads the level name.
        triggerData = parameter as TriggerEventData;
        return this;
    }

    public void Execute()
    {
        // Everything runs inside the queued delegate, so triggerData and the services are read
        // when the HudController runs it, not when Execute returns.
        TaskRunner.Enqueue(
                delegate
                    {
                        int levelId         = GetLevelId(triggerData.levelName);
                        uint spawnIndex     = SpawnPointService.NextSpawnPointIndex(levelId);
                        // The index is marked used straight after it is chosen, before the spawn
                        // point itself is read.
                        SpawnPointService.MarkSpawnPointUsed(spawnIndex, levelId);

                        SpawningPoint spawnPoint = SpawnPointService.GetSpawnPoint(
                                                     spawnIndex, levelId
                                                 );

                        SpawnRequest request = new SpawnRequest(
                                                 spawnPoint
                                                     .transform
                                                     .position,

                                                 spawnPoint
                                                     .transform
                                                     .rotation,

                                                 triggerData.playerId
                                             );

                        // The playerId serves both as the broadcast key and inside the request.
                        EventBus.Broadcast(
                                                        NetworkEvents
                                                            .
                                                            NetworkEvent
                                                            .
                                                            FreeSpawnPoint,

                                                        triggerData.playerId,
                                                        request
                                                    );
                        return;
                    }
                );
    }

    /// <summary>
    /// Compares the name with each level from ShotFactory.GetLevels, ignoring case, and returns the
    /// Id of the first match. For example, "Arena" and "arena" find the same entry. A name that
    /// matches no level gives 0.
    /// </summary>
    private int GetLevelId(string levelName)
    {
        foreach (LevelEntry entry in ShotFactory.GetLevels())
        {
            if (
                entry
                    .
                    GetName()
                    .
                    Equals(levelName, System.StringComparison.OrdinalIgnoreCase)
            )
            {
                return entry.Id;
            }
        }

        return 0;
    }
}
