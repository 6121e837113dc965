/*
 * Requests the premium offers for a given count, then parses a flat reply of three prices and that
 * many four-value offers into an ItemsAnswer for the caller.
 */
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the premium offers: the three prices, then each offer's index, amount, price and bonus.
/// </summary>
sealed class LoadPremiumItemsService : BaseService, IItemsRequest
{
	int _count;

	public LoadPremiumItemsService() : base(ServiceCode.LOAD_PREMIUM_ITEMS)
	{
	}

	/// <summary>
	/// Set this first: the count is sent in the request and sizes the parsed items array; left at
	/// zero, items is empty.
	/// </summary>
	public void Inject(int count)
	{
		_count = count;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ItemsAnswer> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("load_premium_items", _count);
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		// Running position in the reply: with a count of 2, prices sit at entries 0 to 2, the
		// first offer at 3 to 6 and the second at 7 to 10.
		uint index = 0u;
		ItemsAnswer result = new ItemsAnswer();
		result.priceA = message.GetInt(index++);
		result.priceB = message.GetInt(index++);
		result.priceC = message.GetInt(index++);
		result.items = new PremiumItem[_count];
		for (int i = 0; i < _count; ++i)
		{
			PremiumItem item = new PremiumItem();
			item.index = message.GetUInt(index++);
			item.amount = message.GetUInt(index++);
			item.price = message.GetUInt(index++);
			item.bonus = message.GetUInt(index++);
			result.items[i] = item;
		}
		_onSuccessCallback = delegate
		{
			IServiceAnswer<ItemsAnswer> answer = _answer as IServiceAnswer<ItemsAnswer>;
			if (answer != null && answer.succeed != null)
				answer.succeed(result);
		};
	}
}
