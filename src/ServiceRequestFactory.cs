/*
 * Maps each request interface to the class that serves it and builds that class through the
 * injected container. Create<T> looks the class up and casts the built object to T; Create<T, P>
 * then hands its parameter to Inject before returning the request. The map is static, so every
 * factory shares it.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The game's request factory: builds the class of each request interface through the container.
/// </summary>
internal sealed class ServiceRequestFactory : IServiceRequestFactory
{
    /// <summary>
    /// GaragePurchaseRequest maps to itself, so it is asked for by its own class rather than by an
    /// interface.
    /// </summary>
    static readonly Dictionary<Type, Type> _requests = new Dictionary<Type, Type>
    {
        { typeof(IReadyCheckRequest), typeof(ServiceRequestStub) },
        { typeof(IAddStructureRequest), typeof(SimpleServiceRequest2) },
        { typeof(IPayloadInjectable), typeof(SimpleServiceRequest) },
        { typeof(IRepairDamagedCubesRequest), typeof(RepairDamagedCubesService) },
        { typeof(ILoadUnlockedCubesRequest), typeof(GetUnlockedCubesService) },
        { typeof(ILoadCpuBonusRequest), typeof(GetCpuBonusService) },
        { typeof(IServiceResponder), typeof(LoadGarageDataService) },
        { typeof(IScoreRequest), typeof(LeaderboardAddScoreService) },
        { typeof(ITierDataRequest), typeof(LoadTierDataService) },
        { typeof(IRPRequest), typeof(LoadTotalRPEarnedService) },
        { typeof(ILoadBalancingTask), typeof(LoadBalancingService) },
        { typeof(Services.Web.Member.GaragePurchaseRequest), typeof(Services.Web.Member.GaragePurchaseRequest) },
        { typeof(IItemsRequest), typeof(LoadPremiumItemsService) },
        { typeof(IPurchaseRequest), typeof(PurchasePremiumService) },
        { typeof(IPremiumTimeRequest), typeof(LoadPremiumTimeService) },
        { typeof(IPlayerLevelRequest), typeof(LoadPlayerLevelService) },
        { typeof(ILevelDataRequest), typeof(LoadLevelDataService) }
    };

    [Inject] internal IContainer Container { private get; set; }

    public T Create<T>() where T : IServiceRequest
    {
        // A type absent from the map makes the indexer throw KeyNotFoundException.
        return (T)Container.Build(_requests[typeof(T)]);
    }

    public T Create<T, P>(P parameter) where T : IServiceRequest
    {
        // The built class must also implement IServiceRequest<P>, or the cast below throws
        // InvalidCastException.
        T request = Create<T>();
        ((IServiceRequest<P>)request).Inject(parameter);
        return request;
    }
}
