/// <summary>
/// The ranks the leaderboard gave the last battle's score, in the order the server sends them.
/// </summary>
internal struct LeaderboardScoreAnswer
{
    public uint mxr;
    public uint mxs;
    public uint mxt;
    public uint mxu;
    public uint mxv;
    public uint mxw;
    public uint mxx;

    /// <summary>Clears every value, so that no rank-up shows.</summary>
    public void mxy()
    {
        this = default(LeaderboardScoreAnswer);
    }
}
