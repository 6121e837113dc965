/*
 * Tests the nano beam's graphics controller, the fire messages a held beam sends, and how a
 * WeaponFirer and a WeaponHitProcessor aim another player's weapons at a target cube. Each test
 * builds a fresh TestGame and places machines and cubes through a CubeRegistry with the helper
 * methods at the bottom. It then drives frames with game.Step or PlayerLoop.Step and checks beam
 * scales, active effects, posted audio events or messages caught by a fake room connection.
 * Shooter builds a shared scene: local machine 1 at x=30, and machine 5 of another team holding
 * four weapons at the grid positions in the static Byte3 fields.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric;
using PlayerIOClient;
using Simulation;
using Svelto.DataStructures;
using UnityEngine;
using Xunit;

public class NanoBeamTests
{
    /// <summary>
    /// Grid positions of machine 5's four weapon cubes in Shooter; Weapon and GetCubeObject find
    /// the cubes by these exact values.
    /// </summary>
    static readonly Byte3 Laser = new Byte3(1, 0, 0), Plasma = new Byte3(2, 0, 0), Rail = new Byte3(3, 0, 0), Beam = new Byte3(4, 0, 0);

    [Fact]
    public void BeamAttacksAnEnemyCubeThenSwitchesToTheLaserAndStops()
    {
        TestGame game = new TestGame();
        new GameObject("camera").AddComponent<Camera>();
        NanoBeamGfxController gfx = Object.Instantiate(Prefabs.Beam).GetComponent<NanoBeamGfxController>();
        // Each effect name equals its field name, so the event names asserted through Posted can
        // be traced back to the effect that posted them.
        gfx.Effects = new BeamEffects { DisruptorStart = "DisruptorStart", DisruptorLoop = "DisruptorLoop", DisruptorEnd = "DisruptorEnd",
            LaserStart = "LaserStart", LaserLoop = "LaserLoop", LaserEnd = "LaserEnd", AudioHitGround = "AudioHitGround" };
        gfx.MaxRange = 20f;
        GameObject[] effects = new GameObject[6];
        // Every effect starts inactive, so an active flag in the asserts below shows that the
        // controller switched it on.
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = Object.Instantiate(Prefabs.Effect("effect"));
            effects[i].SetActive(false);
        }
        gfx.HealingEffect = effects[0];
        gfx.AttackingEffect = effects[1];
        gfx.DustImpactEffect = effects[3];
        gfx.MuzzleFlash = effects[4];
        gfx.MuzzleFlashAttack = effects[5];
        game.Step();
        // Count of events posted so far; Posted(posted) then returns only the events raised after
        // this point.
        int posted = EventManager.Instance.posted.Count;

        // Passing true as the fourth argument selects the attacking beam, as the next assert
        // shows; the later calls pass false and get the normal beam.
        gfx.StartBeam(Vector3.zero, new Vector3(0f, 0f, 10f), 10f, true, false, false, true, -Vector3.forward);
        Assert.True(gfx.AttackingBeam.IsTweening);
        game.Step(3);
        // The beam's z scale is 2.5 per unit of distance: 10 units gives 25 here, and 6 units
        // gives 15 further down.
        Assert.Equal(25f, gfx.AttackingBeam.transform.localScale.z, 3);
        Assert.True(effects[1].activeSelf && effects[1].particleSystem.isPlaying && !effects[0].activeSelf);
        // The attacking contact effect is placed at the beam's end point, the target passed to
        // StartBeam.
        Assert.Equal(new Vector3(0f, 0f, 10f), effects[1].transform.position);
        Assert.True(effects[5].particleSystem.isPlaying);
        // Only the start and loop sounds are posted while the attacking beam holds.
        Assert.Equal(new[] { "DisruptorStart", "DisruptorLoop" }, Posted(posted));

        // Switching to the normal beam at a hit point 4 units up shows the dust impact effect and
        // hides the attack effect within the same call.
        gfx.UpdateBeam(Vector3.zero, new Vector3(0f, 4f, 0f), 4f, false, false, false, true, -Vector3.up);
        Assert.True(gfx.NormalBeam.IsActive && !gfx.AttackingBeam.IsActive);
        Assert.True(effects[3].activeSelf && !effects[1].activeSelf);
        // The attacking beam's object is still active right after the switch and is off only after
        // these four steps.
        game.Step(4);
        Assert.False(gfx.AttackingBeam.gameObject.activeSelf);
        gfx.UpdateBeam(Vector3.zero, new Vector3(0f, 6f, 0f), 6f, false, false, false, true, -Vector3.up);
        // A held normal beam follows its new distance at once: 6 × 2.5 = 15.
        Assert.Equal(15f, gfx.NormalBeam.transform.localScale.z, 3);
        // The ground under a held beam plays its impact sound once.
        Assert.Single(Posted(posted), e => e == "AudioHitGround");

        gfx.StopBeam();
        // StopBeam leaves the normal beam visible; it and its effects are off only after the
        // following steps.
        Assert.True(gfx.NormalBeam.gameObject.activeSelf);
        game.Step(4);
        Assert.False(gfx.NormalBeam.gameObject.activeSelf || effects[3].activeSelf || effects[4].activeSelf);
        // Contains rather than Equal, because other events are posted between the switch and the
        // stop.
        Assert.Contains("LaserEnd", Posted(posted));

        // Deactivated while both grow, the hidden beams grow no more and no contact effect comes on.
        gfx.StartBeam(Vector3.zero, new Vector3(0f, 0f, 10f), 10f, true, true, false, true, -Vector3.forward);
        // The second start brings up the normal beam while the attacking one is still growing.
        gfx.StartBeam(Vector3.zero, new Vector3(0f, 4f, 0f), 4f, false, false, false, true, -Vector3.up);
        game.Step();
        // Scales after one step of growth, kept to prove Deactivate freezes them.
        Vector3 attacking = gfx.AttackingBeam.transform.localScale, normal = gfx.NormalBeam.transform.localScale;
        gfx.Deactivate();
        game.Step(5);
        Assert.Equal(attacking, gfx.AttackingBeam.transform.localScale);
        Assert.Equal(normal, gfx.NormalBeam.transform.localScale);
        Assert.False(gfx.AttackingBeam.gameObject.activeSelf || gfx.NormalBeam.gameObject.activeSelf || effects[5].activeSelf);
        Assert.False(effects[0].activeSelf || effects[3].activeSelf);
    }

    [Fact]
    public void BeamsDisabledOrRestartedWithoutATweenDropTheirTween()
    {
        TestGame game = new TestGame();
        new GameObject("camera").AddComponent<Camera>();
        NanoBeamGfxController gfx = Object.Instantiate(Prefabs.Beam).GetComponent<NanoBeamGfxController>();
        gfx.MaxRange = 20f;
        game.Step();
        // Counts the completion callbacks of every StartBeam call below.
        int completed = 0;

        // Disabled while growing and enabled again: both beams follow their target again.
        gfx.NormalBeam.StartBeam(true, 10f, () => completed++);
        gfx.AttackingBeam.StartBeam(true, 10f, () => completed++);
        gfx.gameObject.SetActive(false);
        gfx.gameObject.SetActive(true);
        // After re-enabling, UpdateBeam sets the scale straight away: 6 × 2.5 = 15, so no leftover
        // tween overrides it.
        gfx.NormalBeam.UpdateBeam(Vector3.zero, new Vector3(0f, 0f, 6f), 6f);
        gfx.AttackingBeam.UpdateBeam(Vector3.zero, new Vector3(0f, 0f, 6f), 6f);
        Assert.Equal(15f, gfx.NormalBeam.transform.localScale.z, 3);
        Assert.Equal(15f, gfx.AttackingBeam.transform.localScale.z, 3);

        // Restarted without a tween while growing: the old tween neither scales them nor completes.
        gfx.NormalBeam.StartBeam(true, 10f, () => completed++);
        gfx.AttackingBeam.StartBeam(true, 10f, () => completed++);
        // StartBeam without a tween sets the scale at once: 4 × 2.5 = 10, and five steps leave it
        // there.
        gfx.NormalBeam.StartBeam(false, 4f, () => completed++);
        gfx.AttackingBeam.StartBeam(false, 4f, () => completed++);
        game.Step(5);
        Assert.Equal(10f, gfx.NormalBeam.transform.localScale.z, 3);
        Assert.Equal(10f, gfx.AttackingBeam.transform.localScale.z, 3);
        // Only two of the six callbacks given to StartBeam in this test ever run.
        Assert.Equal(2, completed);
    }

    [Fact]
    public void HeldBeamSendsDamageOnAnEnemyAndHealOnAnAlly()
    {
        TestGame game = new TestGame();
        List<Message> sent = new List<Message>();
        // Every message sent to the room goes into sent instead of a server.
        Mothership.Serverside.SessionManager.GetInstance().SetRoomConnection(new Connection((connection, message) => sent.Add(message)));
        CubeRegistry registry = game.Get<CubeRegistry>();
        registry.SetLocalPlayerId(1);
        // Machine 1 (team 0) is the local player; enemy machine 2 (team 1) sits at z=10, and ally
        // machine 3 (team 0) at x=10.
        GameObject own = Machine(registry, 1, 0, Vector3.zero);
        Cube(registry, Machine(registry, 2, 1, new Vector3(0f, 0f, 10f)), 2, new Byte3(), new GameObject("enemy"), Layers.EnemyShipLayer);
        Cube(registry, Machine(registry, 3, 0, new Vector3(10f, 0f, 0f)), 3, new Byte3(), new GameObject("ally"), Layers.AllyShipLayer);
        // The ally cube is damaged to 50 so that a heal has room to apply.
        GridUtility.GetCubeAt(new Byte3(), 3, registry).health = 50;
        Transform camera = new GameObject("camera").AddComponent<Camera>().transform;
        // With no rotation the camera faces +z, toward the enemy cube at z=10; the LookAt below
        // turns it to the ally.
        camera.position = new Vector3(0f, 0f, -5f);
        // The beam owned by player 1 rides on the local machine.
        NewBeam(1).transform.SetParent(own.transform, false);

        // Each frame is 0.0625 s: two idle, three held on the enemy, four held on the ally, two
        // after release.
        Frames(2);
        Input.SetAxis("Fire1", 1f);
        Frames(3);
        camera.LookAt(new Vector3(10f, 0f, 0f));
        Frames(4);
        Input.SetAxis("Fire1", 0f);
        Frames(2);

        // One fire request starts the beam, then four fire messages follow while and just after it
        // is held.
        Assert.Equal(new[] { "NanoBeamFireRequest", "NanoBeamFire", "NanoBeamFire", "NanoBeamFire", "NanoBeamFire" }, sent.Select(m => m.Type));
        Assert.True(new BeamSendFireRequest(sent[0].GetByteArray(0)).isStart);
        INanoBeamFireData[] fired = sent.Skip(1).Select(m => new INanoBeamFireData(m.GetByteArray(0))).ToArray();
        // Each damage entry of 5 equals 40 damage a second times 0.125 s; the heal entries 3 and 2
        // add up to 5, which is 20 a second over 0.25 s.
        Assert.Equal(new[] { "2:5", "2:5", "", "" }, fired.Select(f => string.Join(",", f.damageTargets.Select(t => t.index + ":" + t.damage))));
        Assert.Equal(new[] { "", "", "3:3", "3:2" }, fired.Select(f => string.Join(",", f.healTargets.Select(t => t.index + ":" + t.damage))));
        // Only the last message, sent after Fire1 is released, is marked as a stop.
        Assert.Equal(new[] { false, false, false, true }, fired.Select(f => f.isStop));
    }

    [Fact]
    public void FirerReplaysOtherPlayersShotsAndRelayedBeams()
    {
        TestGame game = new TestGame();
        CubeRegistry registry = game.Get<CubeRegistry>();
        Shooter(game);
        WeaponFirer firer = game.Get<WeaponFirer>();
        // Target index 1 is the local machine at x=30; its position plus the offset gives hit,
        // (30, 0.5, 0).
        TargetInfo target = new TargetInfo { index = 1 };
        Vector3 offset = new Vector3(0f, 0.5f, 0f), hit = new Vector3(30f, 0.5f, 0f);

        firer.FireWeapon(target, true, Laser, 5, offset);
        firer.FireWeapon(target, false, Plasma, 5, offset);
        firer.FireWeapon(target, false, Rail, 5, offset);
        foreach (Byte3 weapon in new[] { Laser, Plasma, Rail })
        {
            ShotSource shots = Weapon(registry, weapon);
            Assert.True(shots.HasTarget());
            // Each weapon's transform points along the line from its standard firing position to
            // the hit point.
            Assert.Equal((hit - shots.GetStandardFiringPosition()).normalized, registry.GetEntities(5).GetCubeObject(weapon).GetComponentInChildren<BaseWeapon>().transform.forward);
        }

        Transform beam = registry.GetEntities(5).GetCubeObject(Beam).transform;
        firer.RelayWeaponShot(new Byte3(), 1, false, Beam, 5, offset, false, true);
        game.Step();
        Assert.Equal((hit - beam.position).normalized, beam.forward);
        // This relay passes an offset 9 up and true as its seventh argument, yet the beam still
        // points at hit.
        firer.RelayWeaponShot(new Byte3(), 1, false, Beam, 5, new Vector3(0f, 9f, 0f), true, true);
        game.Step();
        Assert.Equal((hit - beam.position).normalized, beam.forward);

        // After machine 5 is killed, a fresh laser shot at the same target leaves the laser with
        // no target.
        game.Get<GameEvents>().RobotKilled(5, new FasterList<CubeHandle>(), true);
        Weapon(registry, Laser).SetHasTarget(false);
        firer.FireWeapon(target, true, Laser, 5, offset);
        Assert.False(Weapon(registry, Laser).HasTarget());
    }

    [Fact]
    public void HitProcessorReportsTheFirstTargetsShotWithItsHit()
    {
        TestGame game = new TestGame();
        Shooter(game);
        // The second target's position is the plasma cube's grid position on machine 5, so the two
        // targets land on different cubes.
        List<TargetInfo> targets = new List<TargetInfo> { new TargetInfo { index = 1 }, new TargetInfo { index = 5, position = Plasma } };
        WeaponHitProcessor processor = game.Get<CommandFactory>().Build<WeaponHitProcessor>();
        processor.SetParameter(new ShotData(5, Laser, new Vector3(0f, 0.5f, 0f), targets, 1f));
        processor.Execute();

        // The laser turns to where the shot landed on the first target's cube, not the second's.
        ShotSource laser = Weapon(game.Get<CubeRegistry>(), Laser);
        Assert.True(laser.HasTarget());
        Assert.Equal((new Vector3(30f, 0.5f, 0f) - laser.GetStandardFiringPosition()).normalized, game.Get<CubeRegistry>().GetEntities(5).GetCubeObject(Laser).GetComponentInChildren<BaseWeapon>().transform.forward);
    }

    /// <summary>The local machine 1 with a cube, and machine 5 of the other team with a laser, a plasma cannon, a rail gun and a nano beam.</summary>
    static void Shooter(TestGame game)
    {
        CubeRegistry registry = game.Get<CubeRegistry>();
        registry.SetLocalPlayerId(1);
        Cube(registry, Machine(registry, 1, 0, new Vector3(30f, 0f, 0f)), 1, new Byte3(), new GameObject("cube"), Layers.PlayerShipLayer);
        GameObject shooter = Machine(registry, 5, 1, new Vector3(0f, 0f, 20f));
        Cube(registry, shooter, 5, Laser, game.Get<IWeaponFactory>().Build(Laser, (int)CubeTypeID.LaserCannonCubeID), Layers.EnemyShipLayer);
        Cube(registry, shooter, 5, Plasma, game.Get<IWeaponFactory>().Build(Plasma, (int)CubeTypeID.PlasmaCannonCubeID), Layers.EnemyShipLayer);
        Cube(registry, shooter, 5, Rail, game.Get<IWeaponFactory>().Build(Rail, (int)CubeTypeID.RailGunCubeID), Layers.EnemyShipLayer);
        Cube(registry, shooter, 5, Beam, NewBeam(5).gameObject, Layers.EnemyShipLayer);
        registry.GetGridControllerArray(5)[Laser.GridKey()] = new WeaponSlot(WeaponCategory.LaserCannon);
        registry.GetGridControllerArray(5)[Plasma.GridKey()] = new WeaponSlot(WeaponCategory.PlasmaCannon);
        registry.GetGridControllerArray(5)[Rail.GridKey()] = new WeaponSlot(WeaponCategory.RailGun);
        game.Step();
    }

    /// <summary>
    /// Returns the shot controller of the weapon under machine 5's cube view at the given grid
    /// position.
    /// </summary>
    static ShotSource Weapon(CubeRegistry registry, Byte3 position)
    {
        return registry.GetEntities(5).GetCubeObject(position).GetComponentInChildren<BaseWeapon>().GetController();
    }

    /// <summary>
    /// Creates a machine root at position and registers it under id and team, with a new Rigidbody
    /// on the root.
    /// </summary>
    static GameObject Machine(CubeRegistry registry, int id, int team, Vector3 position)
    {
        GameObject root = new GameObject("machine");
        root.transform.position = position;
        registry.RegisterMachine(id, new EntityRegistry(), team, root.AddComponent<Rigidbody>());
        return root;
    }

    /// <summary>
    /// Parents view to the machine at the grid coordinates as its local position, gives it a
    /// collider and a layer, and registers it as a standard cube with 100 health.
    /// </summary>
    static GameObject Cube(CubeRegistry registry, GameObject machine, int id, Byte3 grid, GameObject view, int layer)
    {
        view.layer = layer;
        view.transform.SetParent(machine.transform, false);
        view.transform.localPosition = new Vector3(grid.x, grid.y, grid.z);
        view.AddComponent<BoxCollider>();
        registry.GetEntities(id).AddCube(new CubeEntity(new CubeHandle(CubeTypeID.StandardCubeID, grid, 100), view));
        return view;
    }

    /// <summary>A copy of a nano beam prefab of player owner: 40 damage and 20 heal a second, a range of 50.</summary>
    static NanoBeam NewBeam(int owner)
    {
        // The template sits under an inactive parent, so its NanoBeam does not wake while it is
        // set up; Instantiate copies only the beam, which has no parent and so starts active.
        GameObject shelf = new GameObject("prefabs");
        shelf.SetActive(false);
        NanoBeam beam = new GameObject("beam").AddComponent<NanoBeam>();
        beam.transform.SetParent(shelf.transform, false);
        beam.ownerId = owner;
        beam.beamStats = new BeamStats { damagePerSecond = 40, healPerSecond = 20 };
        beam.weaponStats = new WeaponStats { ProjectileRange = 50f };
        beam.MuzzleFlashLocation = new GameObject("muzzle").transform;
        beam.MuzzleFlashLocation.SetParent(beam.transform, false);
        // The muzzle is one unit ahead of the beam along its local z.
        beam.MuzzleFlashLocation.localPosition = new Vector3(0f, 0f, 1f);
        return Object.Instantiate(beam);
    }

    /// <summary>
    /// Advances the player loop by count frames of 0.0625 s each.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Step(0.0625f);
    }

    /// <summary>
    /// Names of the events posted after the first from entries.
    /// </summary>
    static string[] Posted(int from)
    {
        return EventManager.Instance.posted.Skip(from).Select(e => e.eventName).ToArray();
    }
}
