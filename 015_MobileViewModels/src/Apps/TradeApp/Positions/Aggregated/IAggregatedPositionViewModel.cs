using System;
using System.ComponentModel;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;

/// <summary>
/// A group row of the positions list: the positions of one symbol and side, aggregated. Expanded,
/// it shows its positions as items.
/// </summary>
public interface IAggregatedPositionViewModel : IExpandableGroup<object>, INotifyPropertyChanged, IDisposable
{
    IAggregatedPosition AggregatedPosition { get; }

    string SymbolName { get; }
}
