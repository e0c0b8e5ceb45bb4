/*
 * Builds chart view models for a pending order's protection. Besides the generic factory it
 * inherits, this overload also takes the entry price validatable source and the panel context.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Core.Container;
using System;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public interface IChartPendingOrderProtectionViewModelFactory : IChartProtectionViewModelFactory<IPendingOrderProtection>
    {
        IChartProtectionViewModel Create(IPendingOrderProtection pendingOrderProtection, IEntryPriceValidatableValueSource entryPriceValidatableValueSource, IPanelContext panelContext);
    }
}
