/*
 * Tab contracts: a base tab with a title, an analytic id, an optional info message, toolbar items
 * and a settable selection flag, and an extension of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Base.Tabs;

public interface ITabViewModel : IViewModel, INotifyPropertyChanged, IAnalyticIdProvider, ITitleProvider, IDisposable
{
    string? TabInfoMessage { get; }
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    bool IsSelected { get; set; }
}

/// <summary>
/// Tab variant that is told when it becomes active or inactive.
/// </summary>
public interface ITabViewModelWithActiveState : ITabViewModel, IDisposable
{
    void OnActivated();
    void OnDeactivated();
}
