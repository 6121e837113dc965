/*
 * Loads the level table from the server and hands it, as a list of levels, to the answer set
 * beforehand through a success callback.
 */
using System.Collections.Generic;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the level table: a count, then the RP each level needs to reach the next, in level order.
/// </summary>
sealed class LoadLevelDataService : BaseService, ILevelDataRequest
{
	public LoadLevelDataService() : base(ServiceCode.LOAD_LEVEL_DATA)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<List<LevelUpData>> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_level_data");
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		// The reply is read by position: index 0 holds the count, then one value per level; with
		// count 2 they sit at 1 and 2.
		uint index = 0u;
		int count = message.GetInt(index++);
		List<LevelUpData> levels = new List<LevelUpData>(count);
		for (int i = 0; i < count; ++i)
		{
			LevelUpData level = new LevelUpData();
			level.pointsRequiredToGetNextLevel = message.GetUInt(index++);
			levels.Add(level);
		}
		_onSuccessCallback = delegate
		{
			// With no answer set, or one lacking a success action, the list is dropped.
			IServiceAnswer<List<LevelUpData>> answer = _answer as IServiceAnswer<List<LevelUpData>>;
			if (answer != null && answer.succeed != null)
				answer.succeed(levels);
		};
	}
}
