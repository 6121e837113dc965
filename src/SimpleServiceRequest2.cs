/*
 * Request that does no work: the injected Fabricator is ignored, and Execute only calls the
 * answer's succeed callback when one was set.
 */
using Services.Web;
using Svelto.ServiceLayer;

internal sealed class SimpleServiceRequest2 : IServiceRequest<Fabricator>, IAddStructureRequest, IAnswerOnComplete, IServiceRequest
{
    IServiceAnswer _answer;

    public SimpleServiceRequest2()
    {}

    public void Inject(Fabricator fabricator)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        if (_answer != null && _answer.succeed != null)
            _answer.succeed();
    }
}
