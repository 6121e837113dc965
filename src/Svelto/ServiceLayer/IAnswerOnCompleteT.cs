namespace Svelto.ServiceLayer
{
    /// <summary>
    /// A request that reports its result to an answer.
    /// </summary>
    internal interface IAnswerOnComplete<T>
    {
        IServiceRequest SetAnswer(IServiceAnswer<T> answer);
    }
}
