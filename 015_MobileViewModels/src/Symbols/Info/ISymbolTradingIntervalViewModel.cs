/*
 * One trading interval: its start and end weekday, and its start and end times as text.
 */
using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Symbols.Info;

public interface ISymbolTradingIntervalViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
	DayOfWeek StartDay { get; }
	DayOfWeek EndDay { get; }
	string StartTime { get; }
	string EndTime { get; }
}
