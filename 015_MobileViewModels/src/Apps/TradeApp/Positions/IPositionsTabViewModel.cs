/*
 * Declares a positions tab that offers two views of the positions: a flat UI-thread collection of
 * rows and an expandable aggregated adapter, with flags that say which one is shown. It also
 * exposes counts, badge text, loading status, toolbar items, an action button, and a
 * close-positions command with its visibility.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;
using Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;
using Mobile.ViewModels.Apps.TradeApp.Positions.ParametersFactory;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence;
using Mobile.ViewModels.Services.Analytic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions
{
    public interface IPositionsTabViewModel : ITabViewModel, IDisposable
    {
        System.Collections.Generic.IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
        string AnalyticScreenId { get; }
        bool IsListEmpty { get; }
        bool IsShowingPositionsTableView { get; }
        bool IsShowingAggregatedPositions { get; }
        /// <summary>
        /// Typed as the concrete UIThreadCollection rather than an interface, so every
        /// implementation is tied to that class.
        /// </summary>
        UIThreadCollection<IPositionViewModel> Positions { get; }
        /// <summary>
        /// Groups such as AggregatedPositionViewModel pass themselves as
        /// IExpandableGroup&lt;object&gt; in IsExpandedChanged when they are expanded or collapsed.
        /// </summary>
        IExpandableCollectionAdapter AggregatedPositions { get; }
        IMobileCommand ClosePositionsCommand { get; }
        bool IsClosePositionsCommandVisible { get; }
        ILoadingStatusViewModel LoadingStatusViewModel { get; }
        string Title { get; }
        int PositionsCount { get; }
        IActionButtonViewModel ActionButtonViewModel { get; }
        string BadgeText { get; }
    }
}
