using UnityEngine;

/// <summary>
/// A level in the scene: its id, and its name, which is its object's name.
/// </summary>
internal sealed class LevelEntry : MonoBehaviour
{
    public int Id;

    public string GetName()
    {
        return name;
    }
}
