using System;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the premium time left; zero when none is active.
/// </summary>
internal interface IPremiumTimeRequest : IServiceRequest, IAnswerOnComplete<TimeSpan>
{
}
