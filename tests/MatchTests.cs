/*
 * xUnit tests for match services: the countdown timer and its text display, spawn-point release,
 * team-base capture with its threat flags, and the local player spawn. JoinRoom puts a Connection
 * on the SessionManager instance that records each outgoing Message. The tests then assert on
 * message types and payloads in send order, decoding byte arrays with SpawnRequest and
 * CaptureSnapshot. Scenes are built from GameObjects with AddObject, and time moves on through
 * game.Step or through EndDetection calls on the base.
 */
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Replaces the SessionManager instance's room connection with one whose callback appends every
    /// sent Message to the returned list, in the order they are sent.
    /// </summary>
    static List<Message> JoinRoom(TestGame game)
    {
        List<Message> sent = new List<Message>();
        Mothership.Serverside.SessionManager.GetInstance().SetRoomConnection(new Connection((connection, message) => sent.Add(message)));
        return sent;
    }

    /// <summary>
    /// Parenting comes before setting the position, so position is taken as world space whatever
    /// the parent's pose.
    /// </summary>
    static GameObject AddObject(string name, GameObject parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.transform.position = position;
        return go;
    }

    [Fact]
    public void MatchTimerCountsDownFromTheStartClampsAtZeroAndStops()
    {
        TestGame game = new TestGame();
        game.Get<LevelStartNotifier>().StartLevel(61f);
        CountdownTimer timer = game.Get<CountdownTimer>();
        MatchTimerDisplay display = (MatchTimerDisplay)game.Get<ITimerEvents>();

        game.Step();
        Assert.Equal(61f - TestGame.FrameTime, timer.GetRemaining(), 4);
        Assert.Equal("1:01", display.text);

        // A remaining time smaller than one frame clamps to exactly 0 rather than going negative,
        // and shows as 0:00.
        timer.SetRemaining(0.01f);
        game.Step();
        Assert.Equal(0f, timer.GetRemaining());
        Assert.Equal("0:00", display.text);

        // Once it has reached zero the timer stays stopped: a new remaining time of 5 is
        // displayed, but the next step does not count it down.
        timer.SetRemaining(5f);
        game.Step();
        Assert.Equal(5f, timer.GetRemaining());
        Assert.Equal("0:05", display.text);
    }

    [Fact]
    public void ReleasedSpawnPointsGoToTheTriggeringPlayerOnTheHudsNextUpdate()
    {
        TestGame game = new TestGame();
        List<Message> sent = JoinRoom(game);
        // Two level entries are built: Arena with Id 3 and two spawning points, and Yard with Id 0
        // and one point at x = 5.
        GameObject arena = AddObject("Arena", null, Vector3.zero);
        arena.AddComponent<LevelEntry>().Id = 3;
        AddObject("first", arena, new Vector3(1f, 0f, 0f)).AddComponent<SpawningPoint>();
        GameObject second = AddObject("second", arena, new Vector3(2f, 0f, 0f));
        second.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        second.AddComponent<SpawningPoint>();
        GameObject yard = AddObject("Yard", null, Vector3.zero);
        yard.AddComponent<LevelEntry>().Id = 0;
        AddObject("yard point", yard, new Vector3(5f, 0f, 0f)).AddComponent<SpawningPoint>();
        game.Step();

        // Three releases are made: two with the arena's name in different case and one with a name
        // that matches no level.
        foreach (TriggerEventData trigger in new[] { new TriggerEventData("ARENA", 7), new TriggerEventData("arena", 8), new TriggerEventData("nowhere", 9) })
        {
            SpawnPointReleaser releaser = game.Get<CommandFactory>().Build<SpawnPointReleaser>();
            releaser.SetParameter(trigger);
            releaser.Execute();
        }
        // Executing the releasers sends nothing yet; the messages go out on the next step.
        Assert.Empty(sent);
        game.Step();

        // Each message carries the triggering player id as int 0 and a SpawnRequest as byte array
        // 1. The two arena triggers get its two points in order, with the second point's 90-degree
        // yaw, and the unmatched name gets the Yard's point.
        Assert.Equal(new[] { "FreeSpawnPoint", "FreeSpawnPoint", "FreeSpawnPoint" }, sent.ConvertAll(m => m.Type));
        Assert.Equal(new[] { 7, 8, 9 }, sent.ConvertAll(m => m.GetInt(0)));
        List<SpawnRequest> requests = sent.ConvertAll(m => new SpawnRequest(m.GetByteArray(1)));
        Assert.Equal(new Vector3(1f, 0f, 0f), requests[0].position);
        Assert.Equal(new Vector3(2f, 0f, 0f), requests[1].position);
        Assert.Equal(Quaternion.Euler(0f, 90f, 0f), requests[1].rotation);
        Assert.Equal(8, requests[1].playerId);
        Assert.Equal(new Vector3(5f, 0f, 0f), requests[2].position);
    }

    /// <summary>
    /// Registers machines 1 and 2, each with one health-10 cube (at x = 30 and x = 60) and on the
    /// team of its own number, then puts a team-1 base at the origin and starts a 600-second level.
    /// </summary>
    static TeamBaseBehaviourServer SetUpBase(TestGame game)
    {
        CubeRegistry cubes = game.Get<CubeRegistry>();
        for (int machine = 1; machine <= 2; machine++)
        {
            EntityRegistry entities = new EntityRegistry();
            entities.AddCube(new CubeEntity(new CubeHandle(CubeTypeID.StandardCubeID, new Byte3(0, 0, 0), 10), AddObject("cube", null, new Vector3(machine * 30f, 0f, 0f))));
            cubes.RegisterMachine(machine, entities);
            cubes.SetTeam(machine, machine);
        }
        TeamBaseBehaviourServer teamBase = AddObject("base", null, Vector3.zero).AddComponent<TeamBaseBehaviourServer>();
        teamBase.teamId = 1;
        // The radii are given squared: 25 puts the base edge 5 units out and 400 puts the threat
        // edge 20 units out. So the tests' x = 1 and x = 3 are inside the base, x = 10 is only
        // threatening, and x = 30 is beyond both.
        teamBase.radiusSquared = 25f;
        teamBase.threateningRadiusSquared = 400f;
        game.Step();
        game.Get<LevelStartNotifier>().StartLevel(600f);
        return teamBase;
    }

    /// <summary>
    /// Gives the view GameObject of the machine's single cube at grid (0, 0, 0), whose position the
    /// tests move.
    /// </summary>
    static GameObject CubeOf(TestGame game, int machine)
    {
        return game.Get<CubeRegistry>().GetEntities(machine).GetCube(new Byte3(0, 0, 0)).GetView();
    }

    [Fact]
    public void OpponentsEnteringAndLeavingABaseStartAndStopItsCaptureAndAreFlaggedAsThreats()
    {
        TestGame game = new TestGame();
        List<Message> sent = JoinRoom(game);
        SetUpBase(game);
        Assert.Equal(HudController.HudMode.TeamBase, game.Get<HudController>().mode);

        // An opponent (machine 2) and a defender (machine 1) both stand inside the base.
        CubeOf(game, 2).transform.position = new Vector3(3f, 0f, 0f);
        CubeOf(game, 1).transform.position = new Vector3(1f, 0f, 0f);
        game.Step(15);
        Assert.Equal(new[] { "TeamBaseCaptureStart", "TeamBaseState" }, sent.ConvertAll(m => m.Type));
        CaptureSnapshot state = new CaptureSnapshot(sent[1].GetByteArray(0));
        Assert.Equal(1, state.teamId);
        // After 15 frames the progress is 15 × FrameTime × 0.1, a tenth of the elapsed seconds,
        // even with the defender inside.
        Assert.Equal(15 * TestGame.FrameTime * 0.1f, state.progress, 3);
        Assert.Equal(new[] { 2 }, game.Get<Feedback.ThreatIndicator>().threats);

        // At x = 10 machine 2 is out of the base but still within the threat radius, so the
        // capture stops while the threat flag stays.
        CubeOf(game, 2).transform.position = new Vector3(10f, 0f, 0f);
        game.Step(15);
        Assert.Equal("TeamBaseCaptureStop", sent[2].Type);
        Assert.Equal(new[] { 2 }, game.Get<Feedback.ThreatIndicator>().threats);

        // At x = 30 it is beyond both radii, and the threat list empties.
        CubeOf(game, 2).transform.position = new Vector3(30f, 0f, 0f);
        game.Step(15);
        Assert.Empty(game.Get<Feedback.ThreatIndicator>().threats);

        // While the controller is paused, the opponent's return inside starts no new capture: the
        // full message list gains only TeamBaseState messages and no second TeamBaseCaptureStart.
        game.Get<TeamBaseCaptureController>().Pause();
        CubeOf(game, 2).transform.position = new Vector3(3f, 0f, 0f);
        game.Step(30);
        Assert.Equal(new[] { "TeamBaseCaptureStart", "TeamBaseState", "TeamBaseCaptureStop", "TeamBaseState", "TeamBaseState" }, sent.ConvertAll(m => m.Type));
    }

    [Fact]
    public void CaptureProgressCompletesSectionsCapturesOnceAndIsResetByTheOwnTeam()
    {
        TestGame game = new TestGame();
        List<Message> sent = JoinRoom(game);
        TeamBaseBehaviourServer teamBase = SetUpBase(game);
        TeamBaseCaptureController controller = game.Get<TeamBaseCaptureController>();
        List<int> captured = new List<int>();
        // Collects whatever the controller passes to its base-ready listeners.
        controller.AddBaseReadyListener(captured.Add);

        // Three rounds of machine 2 entering, each closed by EndDetection(5f), send one capture
        // start and a completed section at progress 1.
        for (int i = 0; i < 3; i++)
        {
            teamBase.PlayerEntered(2);
            teamBase.EndDetection(5f);
        }
        Assert.Equal(new[] { "TeamBaseCaptureStart", "TeamBaseSectionComplete" }, sent.ConvertAll(m => m.Type));
        Assert.Equal(1f, new CaptureSnapshot(sent[1].GetByteArray(0)).progress, 4);

        // Machine 1, on the base's own team, detected inside sends a reset whose snapshot still
        // shows progress 1, the completed section.
        CubeOf(game, 1).transform.position = new Vector3(2f, 0f, 0f);
        controller.CheckUnitDetection(1);
        Assert.Equal("TeamBaseCaptureReset", sent[2].Type);
        Assert.Equal(1f, new CaptureSnapshot(sent[2].GetByteArray(0)).progress);

        // EndDetection(30f) finishes the final section, and the listener receives 1 exactly once.
        teamBase.PlayerEntered(2);
        teamBase.EndDetection(30f);
        Assert.Equal("TeamBaseFinalSectionComplete", sent[3].Type);
        Assert.Equal(new[] { 1 }, captured);
        // Further detection after the capture sends nothing, so the count stays at four.
        teamBase.PlayerEntered(2);
        teamBase.EndDetection(1f);
        teamBase.EndDetection(1f);
        Assert.Equal(4, sent.Count);

        // Initial states sent with argument 2 carry 2 as int 0 and a snapshot at progress 4 as
        // byte array 1.
        controller.SendInitialStates(2);
        Assert.Equal("TeamBaseInitialise", sent[4].Type);
        Assert.Equal(2, sent[4].GetInt(0));
        Assert.Equal(4f, new CaptureSnapshot(sent[4].GetByteArray(1)).progress);
    }

    [Fact]
    public void TheLocalPlayerSpawnSetsUpThePlayerThenSendsOnMachineSpawned()
    {
        TestGame game = new TestGame();
        Rigidbody body = new GameObject("machine").AddComponent<Rigidbody>();
        body.centerOfMass = new Vector3(0f, 1f, 0f);
        byte[] machineData = { 1, 2, 3 };
        // The machine info named Player holds one physics body, whose centre of mass the spawn
        // info is expected to report, along with the raw machine data bytes.
        game.Get<PlayerSourceService>().SetMachineInfo("Player", new DamageSetInfo(new List<PhysicsBody> { new PhysicsBody(body) }, machineData));
        bool setUp = false;
        game.Get<PlayerSetupService>().OnWorldJustSwitched += fadeIn => setUp = true;
        object[] spawned = null;
        EventSink sink = game.Get<EventSink>();
        // spawned keeps the event data only if OnWorldJustSwitched has already fired. Otherwise it
        // stays null and the cast below throws, so the test also checks that player setup comes
        // before OnMachineSpawned.
        sink.AddListener(NetworkEvents.NetworkLocalEvent.OnMachineSpawned, data => spawned = setUp ? data : null);
        LocalPlayerSpawner spawner = new LocalPlayerSpawner(sink);
        // The spawner is built by hand around the sink, and Inject on the context's container then
        // fills its other dependencies before it runs.
        game.context.container.Inject(spawner);

        spawner.SetParameter(new SpawnRequest(new Vector3(1f, 2f, 3f), Quaternion.Euler(0f, 90f, 0f), 4));
        spawner.Execute();

        LocalPlayerSpawnInfo info = (LocalPlayerSpawnInfo)spawned[0];
        Assert.Equal(4, info.playerId);
        Assert.Equal(new Vector3(1f, 2f, 3f), info.position);
        Assert.Equal(Quaternion.Euler(0f, 90f, 0f), info.rotation);
        Assert.Equal("Player", info.userName);
        Assert.Equal(new Vector3(0f, 1f, 0f), info.centerOfMass);
        // Assert.Same: the event passes on the very machine data array, not a copy.
        Assert.Same(machineData, spawned[1]);
    }
}
