/// <summary>
/// A weapon's aim: free, or held on the cube its shot hit.
/// </summary>
internal enum NanoBeamState
{
    DEFAULT,
    LOCKED
}
