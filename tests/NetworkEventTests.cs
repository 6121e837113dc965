/*
 * Checks that network commands and game events send the expected message types to the room, with
 * payloads that can be rebuilt from the bytes sent, and that the victory screen and the exit flag
 * watcher reach their hidden string reads in the expected state. JoinRoom routes room messages
 * into a list that each test asserts on. Several tests expect an exception and check only that its
 * stack trace passes through the string reader, after checking what was built before it.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.DataStructures;
using UnityEngine;
using Xunit;

public class NetworkEventTests
{
    /// <summary>
    /// Minimal shot effect whose network payload always serializes the value 3.
    /// </summary>
    sealed class ShotEffect : IShotEffectData
    {
        public NetworkMessage netWeaponData { get { return new IntValueSerializable(3); } }
    }

    /// <summary>
    /// Points the room connection at a list so that every message sent can be inspected.
    /// </summary>
    static List<Message> JoinRoom(TestGame game)
    {
        List<Message> sent = new List<Message>();
        Mothership.Serverside.SessionManager.GetInstance().SetRoomConnection(new Connection((connection, message) => sent.Add(message)));
        return sent;
    }

    [Fact]
    public void NetworkCommandsSendTheirEventsToTheRoom()
    {
        TestGame game = new TestGame();
        List<Message> sent = JoinRoom(game);
        CommandFactory commands = game.Get<CommandFactory>();
        ShotSource gun = game.Get<IWeaponFactory>().Build(new Byte3(1, 2, 3), (int)CubeTypeID.RailGunCubeID).GetComponentInChildren<RailGun>().GetController();
        List<TargetInfo> targets = new List<TargetInfo> { new TargetInfo { index = 6 } };

        ClientPingRequest ping = commands.Build<ClientPingRequest>();
        ping.SetPayload(new ClientPingData(42));
        ping.Execute();
        FireEffectCommand effect = commands.Build<FireEffectCommand>();
        effect.SetPayload(new ShotEffect());
        effect.Execute();
        // Built directly rather than through the factory, so its dependencies are injected by the
        // container before Execute.
        FireMissCommand miss = new FireMissCommand(new Vector3(4f, 5f, 6f), true, gun, 7, false);
        game.context.container.Inject(miss);
        miss.Execute();
        NanoBeamFireCommand beam = commands.Build<NanoBeamFireCommand>();
        beam.SetPayload(new INanoBeamFireData(Vector3.zero, Vector3.one, new Byte3(), 6, false, true, Vector3.zero, 1, new Byte3(1, 2, 3), targets, targets, 2f));
        beam.Execute();
        DispatchCommand dispatch = commands.Build<DispatchCommand>();
        dispatch.WithPayload(new CaptureSnapshot(2, 0.5f, 1f));
        dispatch.Execute();

        // One message per command, in the order the commands ran.
        Assert.Equal(new[] { "SetClientPing", "FireWeaponEffect", "FireMiss", "NanoBeamFire", "TeamBaseState" }, sent.ConvertAll(m => m.Type));
        Assert.Equal(42, new ClientPingData(sent[0].GetByteArray(0)).ping);
        Assert.Equal(3, new IntValueSerializable(sent[1].GetByteArray(0)).value);
        FireMissEvent missed = new FireMissEvent(sent[2].GetByteArray(0));
        Assert.Equal(new Byte3(1, 2, 3), missed.gridPosition);
        Assert.Equal(new Vector3(4f, 5f, 6f), missed.aimPoint);
        Assert.True(missed.isWeaponOverheated);
        Assert.Equal(6, new INanoBeamFireData(sent[3].GetByteArray(0)).healTargets[0].index);
        Assert.Equal(0.5f, new CaptureSnapshot(sent[4].GetByteArray(0)).progress);
    }

    [Fact]
    public void KillsByTheLocalPlayerAskForABonusOnTheNextRun()
    {
        TestGame game = new TestGame();
        List<Message> sent = JoinRoom(game);
        GameEvents events = game.Get<GameEvents>();

        // Only the kill flagged true, robot 7, asks for a bonus.
        events.RobotKilled(5, new FasterList<CubeHandle>(), false);
        events.RobotKilled(7, new FasterList<CubeHandle>(), true);
        // No request is sent during RobotKilled itself; it waits for the next step.
        Assert.Empty(sent);
        game.Step();

        Message bonus = Assert.Single(sent);
        Assert.Equal("KillBonusRequest", bonus.Type);
        Assert.Equal(7, new IntValueSerializable(bonus.GetByteArray(0)).value);
    }

    [Fact]
    public void VictoryScreenRunsTheResultsFirstWhenTheRegistryIsNotReady()
    {
        TestGame game = new TestGame();
        VictoryScreenHandler handler = game.Get<CommandFactory>().Build<VictoryScreenHandler>();

        // The sound event after the screen's build reads a hidden string.
        Assert.Contains("StringDecryptor.GetString", Assert.ThrowsAny<Exception>(() => handler.Execute()).StackTrace);
        // The result screen and the victory screen are built before the exception stops Execute.
        Assert.Contains(PlayerLoop.objects, o => o.name == "ResultScreen(Clone)");
        Assert.NotNull(Assert.Single(PlayerLoop.objects, o => o.name == "VictoryScreen(Clone)").animation);
    }

    [Fact]
    public void VictoryScreenLeavesTheResultsForLaterWhenTheRegistryIsReady()
    {
        TestGame game = new TestGame();
        CubeRegistry registry = game.Get<CubeRegistry>();
        registry.SetLocalPlayerId(1);
        registry.RegisterMachine(1, new EntityRegistry());

        Assert.Contains("StringDecryptor.GetString", Assert.ThrowsAny<Exception>(() => game.Get<CommandFactory>().Build<VictoryScreenHandler>().Execute()).StackTrace);
        // With the local machine registered, the result screen is not built at this point.
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "ResultScreen(Clone)");
        Assert.Contains(PlayerLoop.objects, o => o.name == "VictoryScreen(Clone)");
    }

    [Fact]
    public void ExitFlagWatcherWaitsWhileMachinesAreActiveAndReadsItsFlagAfterAMinuteWithNone()
    {
        TestGame game = new TestGame();
        CubeRegistry registry = game.Get<CubeRegistry>();
        ExitFlagWatcher watcher = game.Get<ExitFlagWatcher>();
        registry.RegisterMachine(1, new EntityRegistry());
        // While a machine is registered, even ticks past a minute do not reach the flag read.
        watcher.Tick(61f);
        watcher.Tick(61f);

        registry.RemoveMachine(1);
        // 59 s with no machines does not reach the minute; the next 1 s does.
        watcher.Tick(59f);
        // The flag file's name is a hidden string.
        Assert.Contains("StringDecryptor.GetString", Assert.ThrowsAny<Exception>(() => watcher.Tick(1f)).StackTrace);
    }
}
