using System.Collections.Generic;

/// <summary>
/// The players' machines by user name, as they are built.
/// </summary>
internal sealed class PlayerSourceService
{
    readonly Dictionary<string, DamageSetInfo> _machines = new Dictionary<string, DamageSetInfo>();

    public void SetMachineInfo(string userName, DamageSetInfo machineInfo)
    {
        _machines[userName] = machineInfo;
    }

    public DamageSetInfo GetMachineInfo(string userName)
    {
        return _machines[userName];
    }
}
