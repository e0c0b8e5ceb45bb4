/*
 * One row of the allocations list for a single type. Its counts are computed once in the
 * constructor. Its command pushes a details page, built by the injected factory from the same
 * AllocationInfo.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools.Memory;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public class MemoryTrafficAllocationViewModel : ViewModel, IMemoryTrafficAllocationViewModel
{
    private readonly MemoryTrafficService.AllocationInfo _allocationInfo;
    private readonly Func<MemoryTrafficService.AllocationInfo, IMemoryTrafficAllocationDetailsViewModel> _detailsViewModelFactory;

    private readonly INavigationService _navigationService;

    public MemoryTrafficAllocationViewModel(
        MemoryTrafficService.AllocationInfo allocationInfo,
        INavigationService navigationService,
        Func<MemoryTrafficService.AllocationInfo, IMemoryTrafficAllocationDetailsViewModel> detailsViewModelFactory
    )
    {
        _allocationInfo = allocationInfo;
        _navigationService = navigationService;
        _detailsViewModelFactory = detailsViewModelFactory;

        TypeName = MemoryReportBuilder.FormatTypeName(allocationInfo.Type);
        TotalAllocations = allocationInfo.GetTotalAllocations();
        TotalCollections = allocationInfo.GetTotalCollections();
        // Remaining is the difference fixed at construction. For example, 7 allocated and 3
        // collected gives 4. Later changes to the AllocationInfo do not update it.
        Remaining = TotalAllocations - TotalCollections;

        // Unlike the other view models here, this command is created directly rather than through
        // the relay command factory.
        ShowDetailsCommand = new MobileRelayCommand(ShowDetails);
    }

    public string TypeName { get; }
    public int TotalAllocations { get; }
    public int TotalCollections { get; }
    public int Remaining { get; }
    public IMobileCommand ShowDetailsCommand { get; }

    /// <summary>
    /// Every call builds and pushes a new details view model, so repeated taps create separate
    /// pages.
    /// </summary>
    private void ShowDetails()
    {
        _navigationService.Push(_detailsViewModelFactory(_allocationInfo));
    }

    public override void Dispose()
    {
        ShowDetailsCommand.Dispose();
        base.Dispose();
    }
}
