using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Framework.Service
{
    /// <summary>
    /// Detects players around a point: a machine's position is the centre of its cubes, and its guns are
    /// its weapon cubes.
    /// </summary>
    internal sealed class DetectionService
    {
        [Inject] internal CubeRegistry Cubes { private get; set; }

        /// <summary>The player's machine, relative to the point.</summary>
        public Vector3 GetPositionFrom(int playerId, Vector3 point)
        {
            return GetCentre(playerId) - point;
        }

        /// <summary>The player's guns, relative to the machine.</summary>
        public Vector3[] GetGunPositions(int playerId)
        {
            Vector3 centre = GetCentre(playerId);
            List<Vector3> guns = new List<Vector3>();
            foreach (CubeEntity cube in Cubes.GetEntities(playerId).GetAllCubes())
            {
                if (cube.GetView() != null && cube.GetView().GetComponentInChildren<BaseWeapon>() != null)
                    guns.Add(cube.GetView().transform.position - centre);
            }
            return guns.ToArray();
        }

        /// <summary>Whether the machine, or one of its guns, is within the radius of the point.</summary>
        public bool IsWithinRadius(int playerId, Vector3 position, float radiusSquared, Vector3[] gunPositions)
        {
            if (position.sqrMagnitude <= radiusSquared)
                return true;
            foreach (Vector3 gun in gunPositions)
            {
                if ((position + gun).sqrMagnitude <= radiusSquared)
                    return true;
            }
            return false;
        }

        Vector3 GetCentre(int playerId)
        {
            Vector3 sum = Vector3.zero;
            int count = 0;
            foreach (CubeEntity cube in Cubes.GetEntities(playerId).GetAllCubes())
            {
                if (cube.GetView() != null)
                {
                    sum += cube.GetView().transform.position;
                    count++;
                }
            }
            return sum / count;
        }
    }
}
