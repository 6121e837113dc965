using Svelto.ServiceLayer;

/// <summary>
/// Loads the given number of premium offers and the premium prices.
/// </summary>
internal interface IItemsRequest : IServiceRequest<int>, IAnswerOnComplete<ItemsAnswer>
{
}
