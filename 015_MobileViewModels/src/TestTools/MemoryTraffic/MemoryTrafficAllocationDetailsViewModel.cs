/*
 * Detail page for one allocated type. It lists per-stack-trace allocation rows built from the
 * AllocationInfo it was given. The list is rebuilt from that AllocationInfo whenever the filter or
 * the sort order changes. Two flags, each changed by its own command, drive every rebuild: whether
 * fully collected rows are shown, and which count the rows are sorted by. A third command copies
 * the rows currently shown.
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
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.TestTools.Memory;
using Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.Allocations;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

[Export(InstanceKind.Transient, typeof(IMemoryTrafficAllocationDetailsViewModel))]
public class MemoryTrafficAllocationDetailsViewModel : ViewModel, IMemoryTrafficAllocationDetailsViewModel
{
    /// <summary>
    /// Kept so that each rebuild can re-read AllocationsByStackTrace from it.
    /// </summary>
    private readonly MemoryTrafficService.AllocationInfo _allocationInfo;

    private readonly IThreadSafeField<IReadOnlyList<IMemoryTrafficAllocationByStackTraceViewModel>> _allocationsByStackTraceField;
    private readonly ICopyTextToClipboardService _copyTextToClipboardService;

    private readonly IThreadSafeField<bool> _isFullyCollectedVisibleField;

    private readonly IThreadSafeField<MemoryTrafficTestToolAllocationsSortingOrder> _sortingOrderField;

    public MemoryTrafficAllocationDetailsViewModel(
        MemoryTrafficService.AllocationInfo allocationInfo,
        ICopyTextToClipboardService copyTextToClipboardService,
        IMobileRelayCommandFactory relayCommandFactory
    )
    {
        TypeName = MemoryReportBuilder.FormatTypeName(allocationInfo.Type);
        _allocationInfo = allocationInfo;
        _copyTextToClipboardService = copyTextToClipboardService;

        _isFullyCollectedVisibleField = ThreadSafeFields.CreateMutable<bool>(this);
        _allocationsByStackTraceField = ThreadSafeFields.CreateMutable<IReadOnlyList<IMemoryTrafficAllocationByStackTraceViewModel>>(this);
        _sortingOrderField = ThreadSafeFields.CreateMutable<MemoryTrafficTestToolAllocationsSortingOrder>(this);

        ToggleDisplayFullyCollectedObjectsCommand = relayCommandFactory.Create(ToggleCollectedObjects);
        SwitchSortingOrderCommand = relayCommandFactory.Create(SwitchSortingOrder);
        CopyToClipboardCommand = relayCommandFactory.Create(CopyToClipboard);

        // Runs after all three fields exist, because UpdateAllocations reads
        // IsFullyCollectedVisible and SortingOrder. It uses their default values, so the first
        // list hides rows whose Remaining is 0.
        UpdateAllocations();
    }

    public string AnalyticScreenId => "MemoryTrafficAllocationDetails";
    public string Title => TypeName;

    public string TypeName { get; }

    /// <summary>
    /// The setter rebuilds the list right after storing the value, so the rows always match the
    /// current filter.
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

    public IMobileCommand ToggleDisplayFullyCollectedObjectsCommand { get; }
    public IMobileCommand SwitchSortingOrderCommand { get; }

    public IMobileCommand CopyToClipboardCommand { get; }

    public IReadOnlyList<IMemoryTrafficAllocationByStackTraceViewModel> AllocationsByStackTrace
    {
        get => _allocationsByStackTraceField.Get();
        private set => _allocationsByStackTraceField.Set(value);
    }

    /// <summary>
    /// Flips the filter. The property setter then rebuilds the list.
    /// </summary>
    private void ToggleCollectedObjects()
    {
        IsFullyCollectedVisible = !IsFullyCollectedVisible;
    }

    /// <summary>
    /// Alternates between the two orders. Any value other than TotalAllocations switches to
    /// TotalAllocations.
    /// </summary>
    private void SwitchSortingOrder()
    {
        SortingOrder = SortingOrder == MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations
            ? MemoryTrafficTestToolAllocationsSortingOrder.Remaining
            : MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations;
    }

    /// <summary>
    /// Copies the currently shown rows, after filtering and sorting, as blocks separated by a blank
    /// line. Each block starts with "****" and the stack trace. If no rows are shown, the copied
    /// text is empty.
    /// </summary>
    private void CopyToClipboard()
    {
        var newLine = Environment.NewLine;
        var clipboardText = string.Join($"{newLine}{newLine}", AllocationsByStackTrace.Select(allocation => $"****{newLine}{allocation.StackTrace}{newLine}Allocated: {allocation.TotalAllocations}{newLine}Collected: {allocation.TotalCollections}{newLine}Remaining: {allocation.Remaining}"));

        _copyTextToClipboardService.CopyToClipboard(clipboardText);
    }

    /// <summary>
    /// Wraps each stack-trace entry in a new row view model, drops rows with Remaining 0 unless
    /// fully collected rows are visible, then sorts descending. Example: A has 10 allocated and 2
    /// remaining, B has 4 allocated and 4 remaining. Sorting by TotalAllocations gives A then B;
    /// sorting by Remaining gives B then A.
    /// </summary>
    private void UpdateAllocations()
    {
        AllocationsByStackTrace = _allocationInfo.AllocationsByStackTrace.Select(pair => new MemoryTrafficAllocationByStackTraceViewModel(pair.Key, pair.Value))
                                                 .Where(allocation => IsFullyCollectedVisible || allocation.Remaining > 0)
                                                 .OrderByDescending(allocation => SortingOrder == MemoryTrafficTestToolAllocationsSortingOrder.TotalAllocations ? allocation.TotalAllocations : allocation.Remaining)
                                                 .ToList<IMemoryTrafficAllocationByStackTraceViewModel>();
    }

    public override void Dispose()
    {
        // The rows are disposed before the field that holds them.
        AllocationsByStackTrace.DisposeAll();
        _isFullyCollectedVisibleField.Dispose();
        _allocationsByStackTraceField.Dispose();
        _sortingOrderField.Dispose();
        ToggleDisplayFullyCollectedObjectsCommand.Dispose();
        SwitchSortingOrderCommand.Dispose();
        CopyToClipboardCommand.Dispose();
        base.Dispose();
    }
}
