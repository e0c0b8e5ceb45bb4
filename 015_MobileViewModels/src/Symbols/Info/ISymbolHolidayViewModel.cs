/*
 * One holiday row: its name, its date, whether it recurs, and the date as display text.
 */
using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Symbols.Info;

public interface ISymbolHolidayViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
	string Name { get; }
	DateTime Date { get; }
	bool IsRecurring { get; }
	string DateText { get; }
}
