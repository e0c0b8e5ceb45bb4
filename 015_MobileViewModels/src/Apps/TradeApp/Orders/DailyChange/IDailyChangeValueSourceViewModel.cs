using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

/// <summary>
/// The daily price change of a symbol, in pips and in percent.
/// </summary>
public interface IDailyChangeValueSourceViewModel : INotifyPropertyChanged, IDisposable
{
	/// <summary>
	/// Null while the daily change is unknown.
	/// </summary>
	decimal? PriceDeviationInPips { get; }
	decimal? PriceDeviationInPercentage { get; }
	event Action Invalidated;
}
