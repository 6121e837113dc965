/*
 * A request that contacts nothing: Execute calls the success handler at once, and the payload is
 * ignored.
 */
using Svelto.ServiceLayer;

sealed class SimpleServiceRequest : IServiceRequest<ServicePayload>, IPayloadInjectable, IAnswerOnComplete, IServiceRequest
{
	IServiceAnswer answer;

	public IServiceRequest SetAnswer(IServiceAnswer answer)
	{
		this.answer = answer;
		return this;
	}

	public void Inject(ServicePayload payload)
	{
	}

	public void Execute()
	{
		if(answer != null && answer.succeed != null)
		{
			answer.succeed();
		}
	}
}
