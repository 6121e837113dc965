using Svelto.ServiceLayer;

/// <summary>
/// Adds a structure made by the fabricator.
/// </summary>
internal interface IAddStructureRequest : IServiceRequest<Fabricator>, IAnswerOnComplete
{
}
