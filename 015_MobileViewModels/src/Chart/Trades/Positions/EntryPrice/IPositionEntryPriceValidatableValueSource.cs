/*
 * Position counterpart of the entry price validatable source: it takes a dirty value and reports
 * whether that value is valid, with a change event.
 */
using Mobile.ViewModels.Chart.Trades;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Trading.Positions;
using System;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

public interface IPositionEntryPriceValidatableValueSource : IEntryPriceValidatableValueSource
{
    void SetDirtyValue(double? dirtyValue);
    bool IsValidValue { get; }
    event Action IsValidValueChanged;
}
