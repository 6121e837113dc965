using Svelto.ServiceLayer;

/// <summary>
/// Adds the last battle's score to the leaderboard and answers the ranks it gave.
/// </summary>
internal interface IScoreRequest : IServiceRequest, IAnswerOnComplete<LeaderboardScoreAnswer>
{
}
