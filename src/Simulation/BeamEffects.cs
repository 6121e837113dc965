using System;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The nano beam's sound event names and its visual prefabs (the _E ones are the enemy team's).
    /// </summary>
    [Serializable]
    public class BeamEffects
    {
        public string DisruptorStart, DisruptorLoop, DisruptorEnd, LaserStart, LaserLoop, LaserEnd, AudioHitGround;

        public GameObject BeamPrefab, BeamPrefab_E,
                          SuccessfulImpactPrefab, SuccessfulImpactPrefab_E,
                          SuccessfulHealPrefab, SuccessfulHealPrefab_E,
                          HitSelf, ImpactDust,
                          MuzzleFlashPrefab, MuzzleFlashPrefab_E,
                          MuzzleFlashAttackPrefab, MuzzleFlashAttackPrefab_E;
    }
}
