using UnityEngine;

/// <summary>
/// One physics body of a machine; body is null for a part without a Rigidbody.
/// </summary>
internal sealed class PhysicsBody
{
    public Rigidbody body;

    public PhysicsBody(Rigidbody body)
    {
        this.body = body;
    }
}
