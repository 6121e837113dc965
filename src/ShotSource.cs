/// <summary>
/// The controller of a weapon: where its shots come from.
/// </summary>
internal abstract class ShotSource
{
    readonly BaseWeapon _weapon;

    protected ShotSource(BaseWeapon weapon)
    {
        _weapon = weapon;
    }

    /// <summary>The grid position of the weapon's cube.</summary>
    internal Byte3 GetCubeGridPosition()
    {
        return _weapon.gridPosition;
    }
}
