/*
 * xUnit tests for cube services, each starting from a fresh TestGame and fetching services from it
 * by type with Get. AddCube puts a health-10 cube at grid (x, 0, 0) into a registry, with or
 * without a GameObject view. The tests then read back what the driving-seat tracker, the cube
 * factories, the hit-effect applier and the spawn-object command make of those cubes or of a
 * prefab. Registry contents, prefab children and the static PlayerLoop.objects list are what the
 * assertions inspect. The spawn test also swaps Console.Error for a writer to check that a refused
 * spawn writes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CubeTests
{
    /// <summary>
    /// Adds a cube of the given type with health 10 at grid (x, 0, 0) and returns its view, or null
    /// when withView is false so the entity has no GameObject.
    /// </summary>
    static GameObject AddCube(EntityRegistry registry, CubeTypeID type, byte x, bool withView = true)
    {
        GameObject view = withView ? new GameObject("cube") : null;
        registry.AddCube(new CubeEntity(new CubeHandle(type, new Byte3(x, 0, 0), 10), view));
        return view;
    }

    [Fact]
    public void DrivingSeatTrackerFollowsCreatedAndRemovedSeats()
    {
        TestGame game = new TestGame();
        EntityRegistry registry = game.Get<EntityRegistry>();
        DrivingSeatTracker tracker = game.Get<DrivingSeatTracker>();
        // Before any seat is registered the tracker finds nothing and gives null.
        Assert.Null(tracker.FindDrivingSeatTransform());

        GameObject first = AddCube(registry, CubeTypeID.DrivingSeatCubeID, 1);
        GameObject second = AddCube(registry, CubeTypeID.DrivingSeatCubeID, 2);
        AddCube(registry, CubeTypeID.StandardCubeID, 3);
        // With two seats registered the tracker gives the transform of the first one added (x =
        // 1); the standard cube at x = 3 plays no part.
        Assert.Same(first.transform, tracker.FindDrivingSeatTransform());

        // Removing the cube at (1, 0, 0) makes the tracker fall back to the remaining seat.
        registry.RemoveCube(new Byte3(1, 0, 0));
        Assert.Same(second.transform, tracker.FindDrivingSeatTransform());
    }

    [Fact]
    public void DrivingSeatTrackerTakesTheSeatsWithAViewAtInitialization()
    {
        TestGame game = new TestGame(false);
        EntityRegistry registry = game.Get<EntityRegistry>();
        // This seat has no view, so the tracker is expected to pass over it even though it was
        // added first.
        AddCube(registry, CubeTypeID.DrivingSeatCubeID, 1, false);
        GameObject seat = AddCube(registry, CubeTypeID.DrivingSeatCubeID, 2);

        // The context initialization runs here, after both seats already exist, and the assertion
        // expects the tracker to have picked up the seat that has a view.
        game.context.OnContextInitialized();

        Assert.Same(seat.transform, game.Get<DrivingSeatTracker>().FindDrivingSeatTransform());
    }

    [Fact]
    public void CubeFactoryBuildsCubesAndStripsDummies()
    {
        TestGame game = new TestGame();
        CubeTypeID type = (CubeTypeID)100;
        GameObject prefab = Prefabs.Cube(type);
        // The prefab gets two marked parts, one with alwaysHide false and one with true, so each
        // kind of build can be told apart by which parts survive.
        foreach (bool alwaysHide in new[] { false, true })
        {
            GameObject part = new GameObject("part");
            // worldPositionStays false attaches each part under the prefab with its default local
            // pose.
            part.transform.SetParent(prefab.transform, false);
            part.AddComponent<DestroyOnDummyCube>().alwaysHide = alwaysHide;
        }
        ICubeFactory factory = game.Get<ICubeFactory>();

        // A normal build keeps both marked parts.
        Assert.Equal(2, factory.BuildCube(type).GetComponentsInChildren<DestroyOnDummyCube>().Length);
        GameObject placed = game.Get<IEditorCubeFactory>().BuildStaticCube(type, new Vector3(1f, 2f, 3f), Quaternion.identity);
        Assert.Equal(new Vector3(1f, 2f, 3f), placed.transform.position);
        // A dummy built with false loses both marked parts; one built with true keeps just the
        // part whose alwaysHide is false.
        Assert.Empty(factory.BuildDummyCube(type, false).GetComponentsInChildren<DestroyOnDummyCube>());
        DestroyOnDummyCube kept = Assert.Single(factory.BuildDummyCube(type, true).GetComponentsInChildren<DestroyOnDummyCube>());
        Assert.False(kept.alwaysHide);
    }

    [Fact]
    public void HitEffectApplierBatchesHitsPerMachine()
    {
        TestGame game = new TestGame();
        // The cubes live in a separate EntityRegistry, which is registered below as machine 1 of
        // the game's CubeRegistry.
        EntityRegistry cubes = new EntityRegistry();
        AddCube(cubes, CubeTypeID.StandardCubeID, 1);
        AddCube(cubes, CubeTypeID.StandardCubeID, 2);
        AddCube(cubes, CubeTypeID.StandardCubeID, 3);
        CubeHandle first = cubes.GetCube(new Byte3(1, 0, 0)).GetHandle();
        CubeHandle second = cubes.GetCube(new Byte3(2, 0, 0)).GetHandle();
        // Cube x = 3 is set to health 0 and cube x = 2 to 4; cube x = 1 keeps its 10.
        cubes.GetCube(new Byte3(3, 0, 0)).GetHandle().health = 0;
        second.health = 4;
        game.Get<CubeRegistry>().RegisterMachine(1, cubes);
        List<TargetInfo> targets = new List<TargetInfo>();
        // Each pair is {machine index, cube x}: machine 1 hits x = 1, 2 and 3 and then x = 2
        // again, and machine 9, never registered, hits x = 1.
        foreach (int[] t in new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 9, 1 }, new[] { 1, 2 } })
            targets.Add(new TargetInfo { index = t[0], position = new Byte3((byte)t[1], 0, 0) });
        HitEffectApplier applier = game.Get<HitEffectApplier>();

        Dictionary<int, DamageBatch> damage = new Dictionary<int, DamageBatch>();
        applier.ApplyDamageEvents(damage, 0f, 5, targets);
        // Only machine 1 gets a batch, so the hit on machine 9 leaves no key; the cube at x = 3,
        // at health 0, is absent from the expected map.
        Assert.Equal(new[] { 1 }, damage.Keys);
        // A cube hit twice in one batch adds up its points.
        Assert.Equal(new Dictionary<CubeHandle, int> { { first, 10 }, { second, 8 } }, damage[1].damagedCubes);

        Dictionary<int, DamageBatch> heal = new Dictionary<int, DamageBatch>();
        // Healing targets first once and second twice; the expected map holds only second, the
        // cube whose health was set to 4.
        applier.ApplyHealEvents(heal, 0f, 5, new List<TargetInfo> { targets[0], targets[1], targets[4] });
        Assert.Equal(new Dictionary<CubeHandle, int> { { second, 12 } }, heal[1].damagedCubes);
    }

    [Fact]
    public void SpawnObjectCommandSetsTheRailGunsMissMode()
    {
        TestGame game = new TestGame();
        CommandFactory commands = game.Get<CommandFactory>();
        // Builds, fills and runs one SpawnObjectCommand at grid (1, 2, 3), then returns the
        // controller of the rail gun it finds by clone name, or null when there is none.
        Func<SpawnTypes.SpawnMode, int, RailGunController> spawn = (mode, type) =>
        {
            SpawnObjectCommand command = commands.Build<SpawnObjectCommand>();
            command.SetData(new PlacementData(type, new Byte3(1, 2, 3), mode));
            command.Execute();
            GameObject spawned = null;
            // Earlier calls leave their rail guns in PlayerLoop.objects, so the loop keeps the
            // last match rather than the first.
            foreach (GameObject o in PlayerLoop.objects)
                if (o.name == "RailGunCubeID(Clone)")
                    spawned = o;
            return spawned == null ? null : (RailGunController)spawned.GetComponentInChildren<RailGun>().GetController();
        };
        int railGun = (int)CubeTypeID.RailGunCubeID;

        RailGunController prevent = spawn(SpawnTypes.SpawnMode.PreventMiss, railGun);
        Assert.Equal(SpawnTypes.SpawnMode.PreventMiss, prevent.missMode);
        Assert.Equal(new Byte3(1, 2, 3), prevent.GetCubeGridPosition());
        Assert.Equal(SpawnTypes.SpawnMode.InterruptMiss, spawn(SpawnTypes.SpawnMode.InterruptMiss, railGun).missMode);
        // The PreventMiss and InterruptMiss spawns add nothing to the weapon registry; the
        // AllowMiss spawn below does, under the rail gun's type id.
        Assert.Empty(game.Get<ObjectRegistry>().weapons);
        RailGunController allow = spawn(SpawnTypes.SpawnMode.AllowMiss, railGun);
        Assert.Same(allow, game.Get<ObjectRegistry>().weapons[railGun]);

        // Console.Error is swapped only around the one spawn, so the final assertion sees exactly
        // what that call wrote there.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        // A standard cube type sent through the same command is expected to produce no object and
        // no error output.
        spawn(SpawnTypes.SpawnMode.AllowMiss, (int)CubeTypeID.StandardCubeID);
        Console.SetError(error);
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "StandardCubeID(Clone)");
        Assert.Equal("", log.ToString());
    }
}
