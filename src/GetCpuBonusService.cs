/*
 * Asks the server for one unsigned number under the LOAD_CPUBONUS service code and passes it to
 * the answer given through SetAnswer. ParseData does not answer directly. It stores a success
 * callback in _onSuccessCallback that reads the reply when it runs.
 */
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

internal sealed class GetCpuBonusService : BaseService, IAnswerOnComplete<uint>, ILoadCpuBonusRequest
{
    public GetCpuBonusService()
        : base(ServiceCode.LOAD_CPUBONUS)
    {}

    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
    {
        _answer = answer;
        return this;
    }

    protected override Message SetupMessage()
    {
        // The message type string is fetched from StringDecryptor by its id.
        return Message.Create(StringDecryptor.GetString(-2055318430));
    }

    protected override void ParseData(Message message)
    {
        _onSuccessCallback =
            delegate
                {
                    IServiceAnswer<uint> answer =
                        _answer as IServiceAnswer<uint>;

                    if (answer != null
                        && answer.succeed != null)
                    {
                        // The first value of the reply is the answer. Nothing is called when no
                        // answer or no succeed handler is set.
                        answer.succeed(
                                 message.GetUInt(0)
                                );
                    }

                    return;
                };
    }
}
