/*
 * Allocations tab: it lists one row per allocated type from the static
 * MemoryTrafficService.Allocations. As on the details page, a visibility flag and a sort order
 * each have a toggle command. Changing either one rebuilds the list from the service's current
 * contents. Outside those changes and the constructor, the list is not refreshed. A copy command
 * writes the shown rows as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.TestTools.Memory;

namespace Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.Allocations;

[Export(InstanceKind.Transient, typeof(IMemoryTrafficReportTestToolAllocationsTabViewModel))]
public sealed class MemoryTrafficReportTestToolAllocationsTabViewModel : TabViewModel, IMemoryTrafficReportTestToolAllocationsTabViewModel
{
    private readonly IThreadSafeField<IReadOnlyList<IMemoryTrafficAllocationViewModel>> _allocationsField;
    private readonly ICopyTextToClipboardService _copyTextToClipboardService;
    private readonly IThreadSafeField<bool> _isFullyCollectedVisibleField;
    private readonly IMemoryTrafficAllocationViewModelFactory _memoryTrafficAllocationViewModelFactory;

    private readonly IThreadSafeField<MemoryTrafficTestToolAllocationsSortingOrder> _sortingOrderField;

    public MemoryTrafficReportTestToolAllocationsTabViewModel
    (
        IMemoryTrafficAllocationViewModelFactory memoryTrafficAllocationViewModelFactory,
        IMobileRelayCommandFactory relayCommandFactory,
        ICopyTextToClipboardService copyTextToClipboardService
    )
    {
        _memoryTrafficAllocationViewModelFactory = memoryTrafficAllocationViewModelFactory;
        _copyTextToClipboardService = copyTextToClipboardService;

        ToggleDisplayFullyCollectedObjectsCommand = relayCommandFactory.Create(ToggleCollectedObjects);
        SwitchSortingOrderCommand = relayCommandFactory.Create(SwitchSortingOrder);
        CopyToClipboardCommand = relayCommandFactory.Create(CopyToClipboard);

        _isFullyCollectedVisibleField = ThreadSafeFields.CreateMutable<bool>(this);
        _allocationsField = ThreadSafeFields.CreateMutable<IReadOnlyList<IMemoryTrafficAllocationViewModel>>(this);
        _sortingOrderField = ThreadSafeFields.CreateMutable<MemoryTrafficTestToolAllocationsSortingOrder>(this);

        // This runs after the fields are created, because UpdateAllocations reads the filter and
        // sort fields. The first list uses their defaults, which hide fully collected types.
        UpdateAllocations();
    }

    public override string AnalyticScreenId => "MemoryTrafficReportTestToolAllocationsTab";

    public override string Title => "Allocations";
    public IMobileCommand ToggleDisplayFullyCollectedObjectsCommand { get; }
    public IMobileCommand SwitchSortingOrderCommand { get; }

    public IMobileCommand CopyToClipboardCommand { get; }

    /// <summary>
    /// Storing a new value rebuilds Allocations at once through UpdateAllocations.
    /// </summary>
    public bool IsFullyCollectedVisible
    {
        get => _isFullyCollectedVisibleField.Get();
        private set
        {
            _isFullyCollectedVisibleField.Set(value);
            UpdateAllocations();
        }
    }

    public MemoryTrafficTestToolAllocationsSortingOrder SortingOrder
    {
        get => _sortingOrderField.Get();
        private set
        {
            _sortingOrderField.Set(value);
            UpdateAllocations();
        }
    }

    public IReadOnlyList<IMemoryTrafficAllocationViewModel> Allocations
    {
        get => _allocationsField.Get();
        private set => _allocationsField.Set(value);
    }

    private void ToggleCollectedObjects()
    {
        IsFullyCollectedVisible = !IsFullyCollectedVisible;
    }

    /// <summary>
    /// Toggles between TotalAllocations and Remaining. Any other value becomes TotalAllocations.
    /// </summary>
    private void SwitchSortingOrder()
    {
        SortingOrder = SortingOrder == MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations
            ? MemoryTrafficTestToolAllocationsSortingOrder.Remaining
            : MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations;
    }

    /// <summary>
    /// Each block starts with the type name between double asterisks and then lists the three
    /// counts. Blocks are separated by a blank line. Only filtered rows are copied, in their
    /// current order.
    /// </summary>
    private void CopyToClipboard()
    {
        var newLine = Environment.NewLine;
        var clipboardText = string.Join($"{newLine}{newLine}", Allocations.Select(allocation => $"**{allocation.TypeName}**{newLine}Allocated: {allocation.TotalAllocations}{newLine}Collected: {allocation.TotalCollections}{newLine}Remaining: {allocation.Remaining}"));

        _copyTextToClipboardService.CopyToClipboard(clipboardText);
    }

    /// <summary>
    /// Builds new rows through the factory, one per value in the service's dictionary. With fully
    /// collected rows hidden, a type with 5 allocated and 5 collected (Remaining 0) is dropped.
    /// Rows are sorted descending by the chosen count.
    /// </summary>
    private void UpdateAllocations()
    {
        Allocations = MemoryTrafficService.Allocations.Select(pair => _memoryTrafficAllocationViewModelFactory.Create(pair.Value))
                                          .Where(allocation => IsFullyCollectedVisible || allocation.Remaining > 0)
                                          .OrderByDescending(allocation => SortingOrder == MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations ? allocation.TotalAllocations : allocation.Remaining)
                                          .ToList();
    }

    public override void Dispose()
    {
        // The tab's toolbar item collection is disposed here as well as this tab's own rows,
        // fields and commands.
        TabToolbarItemViewModelCollection.DisposeAll();
        Allocations.DisposeAll();
        _isFullyCollectedVisibleField.Dispose();
        _allocationsField.Dispose();
        _sortingOrderField.Dispose();
        ToggleDisplayFullyCollectedObjectsCommand.Dispose();
        SwitchSortingOrderCommand.Dispose();
        CopyToClipboardCommand.Dispose();
        base.Dispose();
    }
}
