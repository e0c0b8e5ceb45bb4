using System;
using System.ComponentModel;
using Mobile.Domain.EconomicCalendar;

namespace Mobile.ViewModels.Apps.TradeApp.News;

/// <summary>
/// An economic calendar event shown as a news item.
/// </summary>
public interface INewsInfoViewModel : INotifyPropertyChanged, IDisposable
{
	IEconomicEventInfo EconomicEventInfo { get; }
}
