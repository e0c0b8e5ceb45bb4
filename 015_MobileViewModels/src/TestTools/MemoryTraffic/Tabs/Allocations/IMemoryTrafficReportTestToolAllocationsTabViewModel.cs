/*
 * The allocations tab of the memory traffic report: an observable, disposable tab view model with
 * a title and an analytics screen id, a toggle for showing fully collected objects with its
 * current visibility flag, a sort order switched between the two sorting values, and a command
 * that copies the report to the clipboard.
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
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.Allocations;

public interface IMemoryTrafficReportTestToolAllocationsTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable
{
    string AnalyticScreenId { get; }
    string Title { get; }
    IMobileCommand ToggleDisplayFullyCollectedObjectsCommand { get; }
    IMobileCommand SwitchSortingOrderCommand { get; }
    IMobileCommand CopyToClipboardCommand { get; }
    bool IsFullyCollectedVisible { get; }
    MemoryTrafficTestToolAllocationsSortingOrder SortingOrder { get; }
    /// <summary>
    /// Read-only rows, each of which can open its own details through its ShowDetailsCommand.
    /// </summary>
    IReadOnlyList<IMemoryTrafficAllocationViewModel> Allocations { get; }
}
