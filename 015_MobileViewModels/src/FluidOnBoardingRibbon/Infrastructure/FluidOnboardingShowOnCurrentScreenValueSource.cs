/*
 * Reports whether the view model on top is one of the trade app tabs that may host the onboarding
 * ribbon, and invalidates the value whenever the top view model changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;
using Mobile.ViewModels.Apps.TradeApp.Transactions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    [Export(InstanceKind.Singleton, typeof(IFluidOnboardingShowOnCurrentScreenValueSource))]
    public class FluidOnboardingShowOnCurrentScreenValueSource : ValueSource<bool>, IFluidOnboardingShowOnCurrentScreenValueSource
    {
        [NotNull]
        private readonly ITopViewModelService _topViewModelService;

        /// <summary>
        /// Matched by interface, so any implementation of these types counts; adding a type here
        /// lets the ribbon appear on that tab.
        /// </summary>
        private static readonly IEnumerable<Type> _tabViewModelsWithRibbon = new[]
        {
            typeof(IWatchlistTabViewModel),
            typeof(ISymbolOverviewMainTabViewModelBase),
            typeof(IPositionsTabViewModel),
            typeof(IOrdersTabViewModel),
            typeof(IHistoryTabViewModel),
            typeof(IPriceAlertsTabViewModel),
            typeof(ITransactionsTabViewModel),
            typeof(IMainBonusesTabViewModel),
        };

        public FluidOnboardingShowOnCurrentScreenValueSource([NotNull] ITopViewModelService topViewModelService)
        {
            _topViewModelService = topViewModelService;
            // Both event arguments are ignored; any change of the top tab or navigatable view
            // model invalidates the value.
            _topViewModelService.TabOrNavigatableViewModelChanged += (_, _) => Invalidate();
        }

        protected override bool CalculateValue()
        {
            // Overlays are left out of the lookup, and a null top view model fails every
            // IsInstanceOfType check, which gives false.
            return _tabViewModelsWithRibbon.Any(type => type.IsInstanceOfType(_topViewModelService.TabOrNavigatableViewModelExceptOverlays));
        }
    }
}
