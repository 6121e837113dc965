/// <summary>
/// A cube of a machine: its definition, grid position and health.
/// </summary>
internal sealed class CubeHandle
{
    public Byte3 position;
    public int health;
    public int maxHealth;
    readonly CubeDefinition _definition;

    public CubeHandle(CubeTypeID cubeType, Byte3 position, int maxHealth)
    {
        _definition = new CubeDefinition(cubeType);
        this.position = position;
        this.maxHealth = maxHealth;
        health = maxHealth;
    }

    public CubeDefinition GetDefinition()
    {
        return _definition;
    }

    /// <summary>A cube with no health left is destroyed.</summary>
    public bool IsDestroyed()
    {
        return health <= 0;
    }
}
