using UnityEngine;

/// <summary>
/// A moving body of a player's machine.
/// </summary>
internal sealed class Mech
{
    public readonly Rigidbody rb;

    public Mech(Rigidbody rb)
    {
        this.rb = rb;
    }
}
