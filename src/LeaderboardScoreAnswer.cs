/// <summary>
/// The ranks the leaderboard gave the last battle's score, in the order the server sends them.
/// </summary>
internal struct LeaderboardScoreAnswer
{
    public uint mxr;
    public uint mxs;
    public uint mxt;
    public uint newRank;
    public uint mxv;
    public uint previousRank;
    public uint mxx;

    /// <summary>Clears every value, so that no rank-up shows.</summary>
    public void Clear()
    {
        this = default(LeaderboardScoreAnswer);
    }
}
