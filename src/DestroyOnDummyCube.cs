using UnityEngine;

/// <summary>
/// Marks a part of a cube that dummy cubes remove; alwaysHide parts go even when the target cube is kept.
/// </summary>
internal sealed class DestroyOnDummyCube : MonoBehaviour
{
    public bool alwaysHide;
}
