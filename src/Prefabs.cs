using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's prefabs: blank placeholders built in code on first use.
/// </summary>
internal static class Prefabs
{
    static readonly Dictionary<CubeTypeID, GameObject> _cubes = new Dictionary<CubeTypeID, GameObject>();

    /// <summary>The placeholder cube of a type; the rail gun's carries its RailGun on a child.</summary>
    public static GameObject Cube(CubeTypeID id)
    {
        GameObject cube;
        if (!_cubes.TryGetValue(id, out cube))
        {
            cube = new GameObject(id.ToString());
            if (id == CubeTypeID.RailGunCubeID)
            {
                GameObject gun = new GameObject("RailGun");
                gun.transform.SetParent(cube.transform, false);
                gun.AddComponent<RailGun>();
            }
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
                _serviceLoadingIcon = new GameObject("ServiceLoadingIcon");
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
                    _victoryScreen = new GameObject("VictoryScreen");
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
                    _resultScreen = new GameObject("ResultScreen");
                return _resultScreen;
            }
        }
    }
}
