/*
 * Toolbar provider for the strategy details history tab. It forwards a factory for the strategy
 * filter item to the base, which accepts it through Func covariance as a factory of the general
 * filter item interface.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using System;
    using Core.Container;
     
    [Export(typeof(IStrategyDetailsHistoryTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
    public class StrategyDetailsHistoryTabViewModelToolbarItemsProvider: CopyDealsHistoryTabViewModelToolbarItemsProvider, IStrategyDetailsHistoryTabViewModelToolbarItemsProvider
    {
        public StrategyDetailsHistoryTabViewModelToolbarItemsProvider(Func<IStrategyDetailsHistoryFilterToolbarItemViewModel> copyHistoryFilterToolbarItemViewModelFactory) 
            : base(copyHistoryFilterToolbarItemViewModelFactory)
        {
        }
    }
}
