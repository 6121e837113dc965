/*
 * Once in Start, after injection has set EffectPlayer, hands the inspector-set sound event names
 * and respawn prefab to the injected effect player.
 */
using UnityEngine;

namespace Simulation
{
    public class NanoBeamData : MonoBehaviour
    {
        public string AudioCubeDestroyed = "Play_disintegrate_10";
        public string AudioCubeHealed    = "Play_beam_heal_10";

        public GameObject RespawnEffectPrefab;

        [Svelto.IoC.Inject]
        internal EffectPlayer EffectPlayer { private get; set; }

        void Start()
        {
            EffectPlayer.setRespawnEffects(AudioCubeDestroyed, AudioCubeHealed, RespawnEffectPrefab);
        }
    }
}
