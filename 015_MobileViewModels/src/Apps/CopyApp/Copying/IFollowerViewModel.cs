/*
 * One follower in the copy app: copying status and its description, collateral and provider
 * stopped flags, provider name, equity text, all-time ROI, action menu items and a details
 * command.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface IFollowerViewModel : IViewModel, IDisposable
{
    CopyingStatus CopyingStatus { get; }

    bool IsCollateralOver { get; }

    bool StrategyProviderHasStoppedOrDeleted { get; }

    string CopyingStatusDescription { get; }

    string StrategyProviderName { get; }

    string EquityText { get; }

    /// <summary>
    /// ROI is a nullable decimal, so a missing value is distinct from zero.
    /// </summary>
    IThreadSafeValueSourceViewModel<decimal?> AllTimeRoiViewModel { get; }

    /// <summary>
    /// ActionMenuItems holds all items, while VisibleActionMenuItems is a UI-thread collection of
    /// the visible ones.
    /// </summary>
    IEnumerable<IViewModel> ActionMenuItems { get; }

    IUIThreadCollection<IViewModel> VisibleActionMenuItems { get; }

    bool IsActionMenuButtonVisible { get; }

    IMobileCommand ShowDetailsCommand { get; }
}
