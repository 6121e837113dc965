/*
 * Asks the server to add the last battle's score to the leaderboard and reads back the rank
 * values. SetupMessage sends an add_last_battle_score message with no arguments. ParseData reads
 * seven uints into a LeaderboardScoreAnswer.
 */
using Services.Web;
using Svelto.ServiceLayer;

sealed class LeaderboardAddScoreService : BaseService, IAnswerOnComplete<LeaderboardScoreAnswer>, IScoreRequest, IServiceRequest
{
	public LeaderboardAddScoreService() : base(ServiceCode.LEADERBOARD_ADD_LAST_BATTLE_SCORE)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<LeaderboardScoreAnswer> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		PlayerIOClient.Message message = PlayerIOClient.Message.Create("add_last_battle_score", new object[0]);
		return message;
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		LeaderboardScoreAnswer ranks = default(LeaderboardScoreAnswer);
		// Fields are read from indexes 0 to 6 in this order, with newRank at 3 and previousRank at
		// 5. Reordering these reads changes which value lands in which field.
		uint index = 0u;
		ranks.mxr = message.GetUInt(index);
		++index;
		ranks.mxs = message.GetUInt(index);
		++index;
		ranks.mxt = message.GetUInt(index);
		++index;
		ranks.newRank = message.GetUInt(index);
		++index;
		ranks.mxv = message.GetUInt(index);
		++index;
		ranks.previousRank = message.GetUInt(index);
		++index;
		ranks.mxx = message.GetUInt(index);
		// ParseData only stores this callback and does not call it. When the callback runs, it
		// does nothing if no answer or success handler was set.
		_onSuccessCallback = delegate
		{
			IServiceAnswer<LeaderboardScoreAnswer> answer = _answer as IServiceAnswer<LeaderboardScoreAnswer>;
			if(answer != null && answer.succeed != null)
			{
				answer.succeed.Invoke(ranks);
			}
		};
	}
}
