/*
 * Interface over IValueSource<bool> that adds no members. Everything it offers comes from the bool
 * value-source contract, and its own type is what keeps it apart from other bool sources.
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
    public interface IFluidOnboardingShowOnCurrentScreenValueSource : IValueSource<bool>
    {
    }
}
