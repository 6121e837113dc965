/// <summary>
/// The boss planet.
/// </summary>
internal interface IBossService
{
    bool IsUnlocked();
}
