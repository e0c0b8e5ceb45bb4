/*
 * Builds chart view models for a position's protection. Besides the inherited generic factory,
 * this overload takes the entry price validatable source and the panel context.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IChartPositionProtectionViewModelFactory : IChartProtectionViewModelFactory<IPositionProtection>
{
    IChartProtectionViewModel Create(IPositionProtection positionProtection, IEntryPriceValidatableValueSource entryPriceValidatableValueSource, IPanelContext panelContext);
}
