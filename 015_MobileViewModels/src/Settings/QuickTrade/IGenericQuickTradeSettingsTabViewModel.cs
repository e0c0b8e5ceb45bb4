/*
 * Adds a market range editor to the quick-trade settings tab and makes the tab disposable.
 */
using System;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    public interface IGenericQuickTradeSettingsTabViewModel : IQuickTradeSettingsTabViewModel, IDisposable
    {
        IQuickTradeMarketRangeViewModel MarketRangeViewModel { get; }
    }
}
