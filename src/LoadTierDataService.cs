/*
 * Requests the tier table and parses a count followed by that many level and value pairs into two
 * parallel lists of a TierResponse for the caller's answer.
 */
using System.Collections.Generic;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the tier table: a count, then each level and its value.
/// </summary>
sealed class LoadTierDataService : BaseService, IAnswerOnComplete<TierResponse>, ITierDataRequest
{
	public LoadTierDataService() : base(ServiceCode.LOAD_TIER_DATA)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<TierResponse> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_tier_data");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		uint index = 0u;
		// Entries then alternate: for a count of 2, levels are at 1 and 3 and values at 2 and 4; a
		// negative count makes the List constructor throw.
		int count = message.GetInt(index++);
		TierResponse response = new TierResponse();
		response.levels = new List<float>(count);
		response.values = new List<uint>(count);
		for (int i = 0; i < count; ++i)
		{
			response.levels.Add(message.GetFloat(index++));
			response.values.Add(message.GetUInt(index++));
		}
		_onSuccessCallback = delegate
		{
			IServiceAnswer<TierResponse> answer = _answer as IServiceAnswer<TierResponse>;
			if (answer != null && answer.succeed != null)
				answer.succeed(response);
		};
	}
}
