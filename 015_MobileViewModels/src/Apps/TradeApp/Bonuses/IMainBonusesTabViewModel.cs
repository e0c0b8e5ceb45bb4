/*
 * Bonuses tab with a summary page view model, a title, an analytic screen id, a loading status,
 * the bonus items and the toolbar items. Items is the concrete UI-thread collection type, not the
 * interface that the chart and menu contracts use.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    public interface IMainBonusesTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable
    {
        IBonusesPageViewModel BonusesPageViewModel { get; }
        string Title { get; }
        string AnalyticScreenId { get; }
        ILoadingStatusViewModel LoadingStatusViewModel { get; }
        UIThreadCollection<IBonusViewModel> Items { get; }
        IReadOnlyCollection<Base.TabToolbarItems.IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    }
}
