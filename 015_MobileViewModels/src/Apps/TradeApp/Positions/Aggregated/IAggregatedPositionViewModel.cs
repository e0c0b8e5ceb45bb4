using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;

/// <summary>
/// A group row of the positions list: the positions of one symbol and side, aggregated.
/// </summary>
public interface IAggregatedPositionViewModel : INotifyPropertyChanged, IDisposable
{
    string SymbolName { get; }
}
