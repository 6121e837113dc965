using Svelto.ServiceLayer;

/// <summary>
/// Buys the premium offer of the given index.
/// </summary>
internal interface IPurchaseRequest : IServiceRequest<uint>, IAnswerOnComplete<PurchaseAnswer>
{
}
