/*
 * Requests the tier mapping and parses the reply into it for the stored answer.
 */
using System.Collections.Generic;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the tier mapping of the matchmaking rooms: a count, then each robot tier and its room tier.
/// </summary>
sealed class LoadBalancingService : BaseService, IAnswerOnComplete<LoadBalancingResult>, ILoadBalancingTask
{
	public LoadBalancingService() : base(ServiceCode.LOAD_BALANCING)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<LoadBalancingResult> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_balancing");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		uint index = 0u;
		int count = message.GetInt(index++);
		LoadBalancingResult result = new LoadBalancingResult();
		result.tierMapping = new Dictionary<uint, uint>(count);
		for (int i = 0; i < count; ++i)
			result.tierMapping[message.GetUInt(index++)] = message.GetUInt(index++);
		// The result reaches only an answer of this type with a success callback, and only when
		// this stored callback runs.
		_onSuccessCallback = delegate
		{
			IServiceAnswer<LoadBalancingResult> answer = _answer as IServiceAnswer<LoadBalancingResult>;
			if (answer != null && answer.succeed != null)
				answer.succeed(result);
		};
	}
}
