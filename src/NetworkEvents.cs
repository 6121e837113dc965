/// <summary>
/// The events of the match: those sent over the network and those raised locally.
/// </summary>
internal static class NetworkEvents
{
    public enum NetworkEvent
    {
        SetClientPing,
        FireWeaponEffect,
        FireMiss,
        NanoBeamFire,
        NanoBeamFireRequest,
        KillBonusRequest,
        FreeSpawnPoint,
        OnPlayerInputChanged,
        TeamBaseInitialise,
        TeamBaseCaptureStart,
        TeamBaseCaptureReset,
        TeamBaseCaptureStop,
        TeamBaseSectionComplete,
        TeamBaseFinalSectionComplete,
        TeamBaseState
    }

    public enum NetworkLocalEvent
    {
        OnMachineSpawned
    }
}
