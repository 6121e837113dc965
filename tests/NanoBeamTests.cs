using System.Linq;
using Fabric;
using Simulation;
using UnityEngine;
using Xunit;

public class NanoBeamTests
{
    [Fact]
    public void BeamAttacksAnEnemyCubeThenSwitchesToTheLaserAndStops()
    {
        TestGame game = new TestGame();
        new GameObject("camera").AddComponent<Camera>();
        GameObject[] effects = new GameObject[6];
        NanoBeamGfxController gfx = BuildBeam(effects);
        game.Step();
        int posted = EventManager.Instance.posted.Count;

        gfx.StartBeam(Vector3.zero, new Vector3(0f, 0f, 10f), 10f, true, false, false, true, -Vector3.forward);
        Assert.True(gfx.AttackingBeam.IsTweening);
        game.Step(3);

        Assert.Equal(25f, gfx.AttackingBeam.transform.localScale.z, 3);
        Assert.True(effects[1].activeSelf && effects[1].particleSystem.isPlaying);
        Assert.Equal(new Vector3(0f, 0f, 10f), effects[1].transform.position);
        Assert.False(effects[0].activeSelf);
        Assert.True(effects[5].particleSystem.isPlaying);
        Assert.Equal(new[] { "DisruptorStart", "DisruptorLoop" }, Posted(posted));

        gfx.UpdateBeam(Vector3.zero, new Vector3(0f, 4f, 0f), 4f, false, false, false, true, -Vector3.up);
        Assert.True(gfx.NormalBeam.IsActive && !gfx.AttackingBeam.IsActive);
        Assert.True(effects[3].activeSelf && !effects[1].activeSelf);
        game.Step(4);
        Assert.False(gfx.AttackingBeam.gameObject.activeSelf);
        gfx.UpdateBeam(Vector3.zero, new Vector3(0f, 6f, 0f), 6f, false, false, false, true, -Vector3.up);
        Assert.Equal(15f, gfx.NormalBeam.transform.localScale.z, 3);

        gfx.StopBeam();
        Assert.True(gfx.NormalBeam.gameObject.activeSelf);
        game.Step(4);
        Assert.False(gfx.NormalBeam.gameObject.activeSelf || effects[3].activeSelf || effects[4].activeSelf);
        Assert.Contains("LaserEnd", Posted(posted));

        gfx.StartBeam(Vector3.zero, new Vector3(0f, 0f, 10f), 10f, true, true, false, true, -Vector3.forward);
        game.Step(3);
        Assert.True(effects[0].activeSelf);
        gfx.Deactivate();
        Assert.False(gfx.AttackingBeam.gameObject.activeSelf || effects[0].activeSelf || effects[5].activeSelf);
    }

    [Fact]
    public void BeamDataHandsItsRespawnEffectsToTheEffectPlayer()
    {
        TestGame game = new TestGame();
        NanoBeamData data = new GameObject("beam data").AddComponent<NanoBeamData>();
        data.RespawnEffectPrefab = new GameObject("respawn");
        game.Step();

        EffectPlayer player = game.Get<EffectPlayer>();
        Assert.Equal(data.AudioCubeDestroyed, player.audioCubeDestroyed);
        Assert.Equal(data.AudioCubeHealed, player.audioCubeHealed);
        Assert.Same(data.RespawnEffectPrefab, player.respawnEffectPrefab);
    }

    static string[] Posted(int from)
    {
        return EventManager.Instance.posted.Skip(from).Select(e => e.eventName).ToArray();
    }

    /// <summary>A beam like the one NanoBeamController sets up; effects: heal, attack, self, dust, flash, attack flash.</summary>
    static NanoBeamGfxController BuildBeam(GameObject[] effects)
    {
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject prefab = Child(holder, "beam");
        NanoBeamGfxController gfx = prefab.AddComponent<NanoBeamGfxController>();
        gfx.NormalBeam = Child(prefab, "laser").AddComponent<NanoBeamLaserGfx>();
        gfx.NormalBeam.beam = Mesh(gfx.NormalBeam.gameObject);
        gfx.AttackingBeam = Child(prefab, "attack").AddComponent<NanoBeamGfx>();
        gfx.AttackingBeam.beam = Mesh(gfx.AttackingBeam.gameObject);
        gfx.AttackingBeam.smoke = Mesh(gfx.AttackingBeam.gameObject);
        gfx = Object.Instantiate(prefab).GetComponent<NanoBeamGfxController>();
        gfx.Effects = new BeamEffects { DisruptorStart = "DisruptorStart", DisruptorLoop = "DisruptorLoop", DisruptorEnd = "DisruptorEnd",
            LaserStart = "LaserStart", LaserLoop = "LaserLoop", LaserEnd = "LaserEnd", AudioHitGround = "AudioHitGround" };
        gfx.MaxRange = 20f;
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = new GameObject("effect");
            effects[i].AddComponent<ParticleSystem>();
            effects[i].SetActive(false);
        }
        gfx.HealingEffect = effects[0];
        gfx.AttackingEffect = effects[1];
        gfx.HitSelfEffect = effects[2];
        gfx.DustImpactEffect = effects[3];
        gfx.MuzzleFlash = effects[4];
        gfx.MuzzleFlashAttack = effects[5];
        return gfx;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Transform Mesh(GameObject parent)
    {
        GameObject mesh = Child(parent, "mesh");
        mesh.AddComponent<MeshRenderer>();
        return mesh.transform;
    }
}
