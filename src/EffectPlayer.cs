using UnityEngine;

/// <summary>
/// Keeps the sound events and the prefab that cube respawn effects are played with.
/// </summary>
internal sealed class EffectPlayer
{
    internal string audioCubeDestroyed;
    internal string audioCubeHealed;
    internal GameObject respawnEffectPrefab;

    /// <summary>Sets the sounds of a destroyed and a healed cube and the respawn effect's prefab.</summary>
    public void setRespawnEffects(string cubeDestroyed, string cubeHealed, GameObject respawnEffect)
    {
        audioCubeDestroyed = cubeDestroyed;
        audioCubeHealed = cubeHealed;
        respawnEffectPrefab = respawnEffect;
    }
}
