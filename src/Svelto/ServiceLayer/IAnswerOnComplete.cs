namespace Svelto.ServiceLayer
{
    /// <summary>
    /// A request that reports to an answer without a result.
    /// </summary>
    internal interface IAnswerOnComplete
    {
        IServiceRequest SetAnswer(IServiceAnswer answer);
    }
}
