/*
 * Registered as a singleton. It holds the navigation service and the details factory and passes
 * both into every allocation row it creates. Create returns a new row for each call.
 */
using System;
using Core.Container;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

[Export(InstanceKind.Singleton, typeof(IMemoryTrafficAllocationViewModelFactory))]
public class MemoryTrafficAllocationViewModelFactory : IMemoryTrafficAllocationViewModelFactory
{
    private readonly Func<MemoryTrafficService.AllocationInfo, IMemoryTrafficAllocationDetailsViewModel> _detailsViewModelFactory;
    private readonly INavigationService _navigationService;

    public MemoryTrafficAllocationViewModelFactory(
        INavigationService navigationService,
        Func<MemoryTrafficService.AllocationInfo, IMemoryTrafficAllocationDetailsViewModel> detailsViewModelFactory
    )
    {
        _navigationService = navigationService;
        _detailsViewModelFactory = detailsViewModelFactory;
    }

    /// <summary>
    /// The row computes its counts from allocationInfo when it is built here.
    /// </summary>
    public IMemoryTrafficAllocationViewModel Create(MemoryTrafficService.AllocationInfo allocationInfo)
    {
        return new MemoryTrafficAllocationViewModel(allocationInfo, _navigationService, _detailsViewModelFactory);
    }
}
