/*
 * Sends a purchase_premium message carrying the chosen offer index and parses the reply into a
 * PurchaseAnswer for the caller's answer.
 */
using System;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Buys a premium offer: reads back the new balance's two amounts and the premium seconds left.
/// </summary>
sealed class PurchasePremiumService : BaseService, IPurchaseRequest
{
	uint _itemIndex;

	public PurchasePremiumService() : base(ServiceCode.PURCHASE_PREMIUM)
	{
	}

	/// <summary>
	/// Set before the request is built; the index goes out as the message's argument and defaults
	/// to zero.
	/// </summary>
	public void Inject(uint itemIndex)
	{
		_itemIndex = itemIndex;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<PurchaseAnswer> answer)
	{
		_answer = answer;
		return this;
	}

	protected override PlayerIOClient.Message SetupMessage()
	{
		return PlayerIOClient.Message.Create("purchase_premium", _itemIndex);
	}

	protected override void ParseData(PlayerIOClient.Message message)
	{
		PurchaseAnswer result = new PurchaseAnswer();
		// Fixed reply layout: entries 0 and 1 are the balance amounts, and entry 2 is the
		// remaining premium seconds.
		result.balance = new uint[] { message.GetUInt(0u), message.GetUInt(1u) };
		result.remainingTime = TimeSpan.FromSeconds(message.GetUInt(2u));
		_onSuccessCallback = delegate
		{
			IServiceAnswer<PurchaseAnswer> answer = _answer as IServiceAnswer<PurchaseAnswer>;
			if (answer != null && answer.succeed != null)
				answer.succeed(result);
		};
	}
}
