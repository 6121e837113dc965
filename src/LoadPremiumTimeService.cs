/*
 * Sends a load_premium_time message and passes the reply's first entry, a count of seconds, to the
 * caller's answer as a TimeSpan.
 */
using System;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the premium time left: one uint of seconds.
/// </summary>
sealed class LoadPremiumTimeService : BaseService, IPremiumTimeRequest
{
	public LoadPremiumTimeService() : base(ServiceCode.LOAD_PREMIUM_TIME)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<TimeSpan> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_premium_time");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		// Converted from seconds, so a reply of 90 becomes one minute thirty seconds.
		TimeSpan remaining = TimeSpan.FromSeconds(message.GetUInt(0u));
		_onSuccessCallback = delegate
		{
			IServiceAnswer<TimeSpan> answer = _answer as IServiceAnswer<TimeSpan>;
			if (answer != null && answer.succeed != null)
				answer.succeed(remaining);
		};
	}
}
