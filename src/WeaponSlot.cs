/// <summary>
/// A weapon of a machine: which kind it is.
/// </summary>
internal sealed class WeaponSlot
{
    readonly WeaponCategory _category;

    public WeaponSlot(WeaponCategory category)
    {
        _category = category;
    }

    public WeaponCategory GetWeaponCategory()
    {
        return _category;
    }
}
