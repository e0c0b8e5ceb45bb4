/*
 * A navigable details screen for one allocated type, with the same display controls as the
 * allocations tab: a toggle for fully collected objects and its visibility flag, a sort order
 * switched between total allocations and remaining count, and a copy-to-clipboard command. It also
 * carries a title, the type name and an analytics screen id, and is observable and disposable.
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
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.TestTools.Memory;
using Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.Allocations;
using System.ComponentModel;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public interface IMemoryTrafficAllocationDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable, INavigatableViewModel
{
    string AnalyticScreenId { get; }
    string Title { get; }
    string TypeName { get; }
    bool IsFullyCollectedVisible { get; }
    MemoryTrafficTestToolAllocationsSortingOrder SortingOrder { get; }
    IMobileCommand ToggleDisplayFullyCollectedObjectsCommand { get; }
    IMobileCommand SwitchSortingOrderCommand { get; }
    IMobileCommand CopyToClipboardCommand { get; }
}
