/// <summary>
/// The effect of a weapon's shot, to show on the other players' screens.
/// </summary>
internal interface IShotEffectData
{
    /// <summary>The shot's data as sent over the network.</summary>
    NetworkMessage netWeaponData { get; }
}
