/// <summary>
/// The physics layers that machines and the world are on.
/// </summary>
internal static class Layers
{
    public const int PlayerShipLayer = 8;
    public const int AllyShipLayer = 9;
    public const int EnemyShipLayer = 10;
    public const int TerrainLayer = 11;
    public const int EnvironmentLayer = 12;
}
