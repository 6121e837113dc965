using Svelto.ServiceLayer;

namespace Services.Web.Member
{
	/// <summary>
	/// Buys a garage slot: reads back the new slot's index, the new balance's two amounts and the slot's name.
	/// </summary>
	sealed class GaragePurchaseRequest : BaseService, IAnswerOnComplete<GarageAnswer>
	{
		public GaragePurchaseRequest() : base(ServiceCode.PURCHASE_GARAGE_SLOT)
		{
		}

		public IServiceRequest SetAnswer(IServiceAnswer<GarageAnswer> answer)
		{
			_answer = answer;
			return this;
		}

		protected override PlayerIOClient.Message SetupMessage()
		{
			return PlayerIOClient.Message.Create("purchase_garage_slot");
		}

		protected override void ParseData(PlayerIOClient.Message message)
		{
			GarageAnswer result = new GarageAnswer();
			result.slotIndex = message.GetUInt(0u);
			result.balance = new uint[] { message.GetUInt(1u), message.GetUInt(2u) };
			result.slotName = message.GetString(3u);
			_onSuccessCallback = delegate
			{
				IServiceAnswer<GarageAnswer> answer = _answer as IServiceAnswer<GarageAnswer>;
				if (answer != null && answer.succeed != null)
					answer.succeed(result);
			};
		}
	}
}
