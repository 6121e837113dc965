/*
 * A service request that finishes at once. Execute reports success with true to the answer's
 * succeed callback when one is set and does nothing otherwise; the injected float is ignored.
 */
using Svelto.ServiceLayer;

internal sealed class ServiceRequestStub : IAnswerOnComplete<bool>, IServiceRequest<float>, IReadyCheckRequest, IServiceRequest
{
    private IServiceAnswer<bool> _answerOnComplete;

    public void Inject(float value)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> answerOnComplete)
    {
        _answerOnComplete = answerOnComplete;
        return this;
    }

    public void Execute()
    {
        if (_answerOnComplete != null && _answerOnComplete.succeed != null)
        {
            _answerOnComplete.succeed(true);
        }
    }
}
