internal sealed class TargetInfo
{
    public int retryCount;
    public bool isLocked;
    /// <summary>
    /// -1 marks no index assigned.
    /// </summary>
    public int index = -1;
    public Byte3 position = new Byte3(0, 0, 0);
    /// <summary>The damage or heal points on the target cube.</summary>
    public int damage;

    public TargetInfo()
    {}

    /// <summary>
    /// Compares position.x against 0. The default position of 0,0,0 counts as having a position.
    /// </summary>
    public bool HasPosition()
    {
        return position.x >= 0;
    }
}
