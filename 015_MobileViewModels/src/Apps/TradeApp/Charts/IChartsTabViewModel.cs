/*
 * Charts tab with a header view model that may be null and chart cards in a UI-thread collection.
 * It also exposes an action button, toolbar items, a title, an analytic screen id and a flag for
 * showing the header and footer.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application;
using Mobile.Domain.Chart.Workspaces;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

public interface IChartsTabViewModel : ITabViewModel, INotifyPropertyChanged, IDisposable
{
    bool ShowHeaderAndFooter { get; }
    IActionButtonViewModel ActionButtonViewModel { get; }
    string AnalyticScreenId { get; }
    string Title { get; }
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    IChartsTabHeaderViewModel? HeaderViewModel { get; }
    IUIThreadCollection<IWorkspaceChartCardViewModel> ChartCards { get; }
}
