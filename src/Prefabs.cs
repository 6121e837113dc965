using System.Collections.Generic;
using Simulation;
using UnityEngine;

/// <summary>
/// The game's prefabs: blank placeholders built in code on first use.
/// </summary>
internal static class Prefabs
{
    static readonly Dictionary<CubeTypeID, GameObject> _cubes = new Dictionary<CubeTypeID, GameObject>();
    static readonly Dictionary<string, GameObject> _effects = new Dictionary<string, GameObject>();
    static GameObject _shelf;
    static GameObject _beam;

    /// <summary>The nano beam: its gfx controller with a normal laser and an attacking beam, each drawn by mesh renderers.</summary>
    public static GameObject Beam
    {
        get
        {
            if (_beam == null)
            {
                _beam = Shelved("NanoBeam");
                NanoBeamGfxController gfx = _beam.AddComponent<NanoBeamGfxController>();
                gfx.NormalBeam = Part(_beam, "Laser").AddComponent<NanoBeamLaserGfx>();
                gfx.NormalBeam.beam = Mesh(gfx.NormalBeam.gameObject, "Beam");
                gfx.AttackingBeam = Part(_beam, "AttackBeam").AddComponent<NanoBeamGfx>();
                gfx.AttackingBeam.beam = Mesh(gfx.AttackingBeam.gameObject, "Beam");
                gfx.AttackingBeam.smoke = Mesh(gfx.AttackingBeam.gameObject, "Smoke");
            }
            return _beam;
        }
    }

    /// <summary>The named particle effect, with nothing to emit.</summary>
    public static GameObject Effect(string name)
    {
        GameObject effect;
        if (!_effects.TryGetValue(name, out effect))
        {
            effect = Shelved(name);
            effect.AddComponent<ParticleSystem>();
            _effects[name] = effect;
        }
        return effect;
    }

    /// <summary>A new prefab kept under an inactive parent, so that it wakes only in its copies.</summary>
    static GameObject Shelved(string name)
    {
        if (_shelf == null)
        {
            _shelf = new GameObject("Prefabs");
            _shelf.SetActive(false);
        }
        return Part(_shelf, name);
    }

    static GameObject Part(GameObject parent, string name)
    {
        GameObject part = new GameObject(name);
        part.transform.SetParent(parent.transform, false);
        return part;
    }

    static Transform Mesh(GameObject parent, string name)
    {
        GameObject mesh = Part(parent, name);
        mesh.AddComponent<MeshRenderer>();
        return mesh.transform;
    }

    /// <summary>The placeholder cube of a type; a weapon cube carries its weapon on a child.</summary>
    public static GameObject Cube(CubeTypeID id)
    {
        GameObject cube;
        if (!_cubes.TryGetValue(id, out cube))
        {
            cube = Shelved(id.ToString());
            if (id == CubeTypeID.RailGunCubeID)
                Part(cube, "RailGun").AddComponent<RailGun>();
            else if (id == CubeTypeID.LaserCannonCubeID)
                Part(cube, "LaserCannon").AddComponent<LaserCannon>();
            else if (id == CubeTypeID.PlasmaCannonCubeID)
                Part(cube, "PlasmaCannon").AddComponent<PlasmaCannon>();
            _cubes[id] = cube;
        }
        return cube;
    }

    static GameObject _serviceLoadingIcon;

    /// <summary>The icon shown while a service request runs.</summary>
    public static GameObject ServiceLoadingIcon
    {
        get
        {
            if (_serviceLoadingIcon == null)
                _serviceLoadingIcon = Shelved("ServiceLoadingIcon");
            return _serviceLoadingIcon;
        }
    }

    internal static class Teams
    {
        static GameObject _victoryScreen;
        static GameObject _resultScreen;

        /// <summary>The victory screen, with its animation.</summary>
        public static GameObject VictoryScreen
        {
            get
            {
                if (_victoryScreen == null)
                {
                    _victoryScreen = Shelved("VictoryScreen");
                    _victoryScreen.AddComponent<Animation>();
                }
                return _victoryScreen;
            }
        }

        /// <summary>The screen of the match's results.</summary>
        public static GameObject ResultScreen
        {
            get
            {
                if (_resultScreen == null)
                    _resultScreen = Shelved("ResultScreen");
                return _resultScreen;
            }
        }
    }
}
