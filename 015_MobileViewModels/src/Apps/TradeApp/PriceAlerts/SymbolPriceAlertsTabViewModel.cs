/*
 * Price alerts tab for one symbol. The base tab receives a factory that builds a
 * SymbolPriceAlertsListViewModel bound to the tab's symbol context.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    /// <summary>
    /// Price alerts tab of one symbol: the alert list filtered to the symbol of the context.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(SymbolPriceAlertsTabViewModel))]
    public sealed class SymbolPriceAlertsTabViewModel : PriceAlertsTabViewModelBase
    {
        /// <summary>
        /// The context is captured in the lambda, so the list is made only when the base asks for
        /// it.
        /// </summary>
        public SymbolPriceAlertsTabViewModel(ISymbolContext symbolContext,
            Func<ISymbolContext, SymbolPriceAlertsListViewModel> symbolPriceAlertsListViewModelFactory,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
            ICurrentCultureService currentCultureService)
            : base(new ListViewModelFactory(() => symbolPriceAlertsListViewModelFactory(symbolContext)),
                currentAccountIsSharedWithMeValueSourceFactory, currentCultureService)
        {
        }

        /// <summary>
        /// Adapts a delegate to IPriceAlertListViewModelFactory. Each Create call invokes it and so
        /// builds a new list for the same context.
        /// </summary>
        private sealed class ListViewModelFactory(Func<IPriceAlertsListViewModel> create) : IPriceAlertListViewModelFactory
        {
            public IPriceAlertsListViewModel Create() => create();
        }
    }
}
