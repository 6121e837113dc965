/*
 * Sends a load_player_level message and reads the reply's first entry as the level, which reaches
 * the caller through the answer set by SetAnswer.
 */
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's level: one uint.
/// </summary>
sealed class LoadPlayerLevelService : BaseService, IPlayerLevelRequest
{
	public LoadPlayerLevelService() : base(ServiceCode.LOAD_PLAYER_LEVEL)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_player_level");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		uint level = message.GetUInt(0u);
		// Stores a callback holding the captured level; with no matching answer or succeed handler
		// it does nothing.
		_onSuccessCallback = delegate
		{
			IServiceAnswer<uint> answer = _answer as IServiceAnswer<uint>;
			if (answer != null && answer.succeed != null)
				answer.succeed(level);
		};
	}
}
