/*
 * Command that announces the local player's machine for a given spawn request. SetParameter stores
 * the SpawnRequest. Execute then initializes player setup, looks up the machine for the connected
 * user name and builds a LocalPlayerSpawnInfo from the request's id, position and rotation. It
 * sends OnMachineSpawned through the EventSink together with the machine data. The container sets
 * the services through the public setters, whose getters are private to this command.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class LocalPlayerSpawner : Command, ICommand
{
    private EventSink eventSink;
    private SpawnRequest spawnRequest;

    private PlayerSetupService playerSetup;

    private SpawnPointService spawnService;

    private IServiceRequestFactory serviceRequests;
    private LevelSourceService levelSource;

    private MonoBehaviourFactory viewFactory;
    private IPlayerLevel playerLevel;

    private PlayerSourceService playerSource;

    public LocalPlayerSpawner(EventSink sink)
    {
        eventSink = sink;
    }


    [Inject] public PlayerSetupService PlayerSetup
    {
        private get
        {
            return playerSetup;
        }

        set
        {
            playerSetup = value;
        }
    }

    [Inject] public SpawnPointService SpawnService
    {
        private get
        {
            return spawnService;
        }

        set
        {
            spawnService = value;
        }
    }

    [Inject] public IServiceRequestFactory ServiceRequests
    {
        private get
        {
            return serviceRequests;
        }

        set
        {
            serviceRequests = value;
        }
    }

    [Inject] public LevelSourceService LevelSource
    {
        private get
        {
            return levelSource;
        }

        set
        {
            levelSource = value;
        }
    }

    [Inject] public MonoBehaviourFactory ViewFactory
    {
        private get
        {
            return viewFactory;
        }

        set
        {
            viewFactory = value;
        }
    }

    [Inject] public IPlayerLevel PlayerLevel
    {
        private get
        {
            return playerLevel;
        }

        set
        {
            playerLevel = value;
        }
    }

    [Inject] public PlayerSourceService PlayerSource
    {
        private get
        {
            return playerSource;
        }

        set
        {
            playerSource = value;
        }
    }

    /// <summary>
    /// A parameter that is not a SpawnRequest leaves spawnRequest null, and SpawnLocalPlayer then
    /// throws on its first use of it.
    /// </summary>
    public Command SetParameter<T>(T parameter)
    {
        spawnRequest     = parameter as SpawnRequest;
        return this;
    }

    public void Execute()
    {
        SpawnLocalPlayer();
    }

    private void SpawnLocalPlayer()
    {
        // Player setup is initialized first, before any machine data is read or sent.
        PlayerSetup.Initialize();

        string          userName       =
            ConnectionManager.GetInstance().GetUserName();

        // The machine is looked up by the user name of the current connection, not by
        // spawnRequest.playerId.
        DamageSetInfo   machineInfo    =
            PlayerSource.GetMachineInfo(userName);

        // The -1 and 0 arguments are fixed values. The last argument is the center of mass of the
        // machine's first physics body, so physicsBodies must hold at least one entry.
        LocalPlayerSpawnInfo   spawnInfo       =
            new LocalPlayerSpawnInfo(
                                                    spawnRequest.playerId, -1,

                                                    spawnRequest.position,

                                                    spawnRequest.rotation,

                                                    userName, 0,

                                                    machineInfo.physicsBodies[0].body.centerOfMass

                                                   );

        // The spawn info and machineData travel together as the event's two payload values.
        eventSink.Send<
                NetworkEvents
                    .NetworkLocalEvent>(
                                        NetworkEvents
                                            .NetworkLocalEvent
                                            .OnMachineSpawned,
                                        spawnInfo, machineInfo.machineData
                                       );
    }
}
