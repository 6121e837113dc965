/*
 * Sends a load_total_rp_earned message and passes the reply's first entry, the total, to the
 * caller's answer.
 */
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the total ranking points earned: one uint.
/// </summary>
sealed class LoadTotalRPEarnedService : BaseService, IAnswerOnComplete<uint[]>, IRPRequest
{
	public LoadTotalRPEarnedService() : base(ServiceCode.LOAD_TOTAL_RP_EARNED)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<uint[]> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_total_rp_earned");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		// Wrapped in a one-element array because the answer type is uint[]; only the entry at
		// index 0 is read.
		uint[] total = new uint[] { message.GetUInt(0u) };
		_onSuccessCallback = delegate
		{
			IServiceAnswer<uint[]> answer = _answer as IServiceAnswer<uint[]>;
			if (answer != null && answer.succeed != null)
				answer.succeed(total);
		};
	}
}
