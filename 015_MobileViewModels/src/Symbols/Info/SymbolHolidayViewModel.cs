using System;
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Symbols.Info;

/// <summary>
/// One holiday row of the market hours card: its name and the day it starts, read in the
/// holiday's schedule time zone.
/// </summary>
[Export(InstanceKind.Transient, typeof(ISymbolHolidayViewModel))]
public class SymbolHolidayViewModel : ViewModel, ISymbolHolidayViewModel
{
	public SymbolHolidayViewModel(ISymbol symbol, ISymbolHoliday holiday)
	{
		Name = holiday.Name;
		Date = holiday.StartTime.DateTime;
		IsRecurring = holiday.IsRecurring;
		DateText = Date.ToString("ddd, d MMM");
	}

	public string Name { get; }
	public DateTime Date { get; }
	public bool IsRecurring { get; }
	public string DateText { get; }
}
