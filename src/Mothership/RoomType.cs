namespace Mothership
{
    /// <summary>
    /// The kinds of server room the game joins.
    /// </summary>
    internal enum RoomType
    {
        Mothership,
        Simulation,
        SimulationTeam,
        Platoon,
        Friend
    }
}
