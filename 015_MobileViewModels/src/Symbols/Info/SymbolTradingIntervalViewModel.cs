using System;
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Symbols.Info;

/// <summary>
/// One trading session row of the market hours card. The interval counts seconds from Sunday
/// 00:00 of the symbol's schedule time zone; 34200 is Sunday 09:30.
/// </summary>
[Export(InstanceKind.Transient, typeof(ISymbolTradingIntervalViewModel))]
public class SymbolTradingIntervalViewModel : ViewModel, ISymbolTradingIntervalViewModel
{
	private const int SecondsPerDay = 24 * 60 * 60;

	public SymbolTradingIntervalViewModel(ISymbol symbol, ISymbolTradingInterval interval)
	{
		StartDay = GetDay(interval.StartSecond);
		StartTime = GetTime(interval.StartSecond);
		// The end is exclusive; an interval ending at the next midnight shows 24:00 of its last day.
		EndDay = GetDay(interval.EndSecond - 1);
		EndTime = interval.EndSecond % SecondsPerDay == 0 && interval.EndSecond > interval.StartSecond
			? "24:00"
			: GetTime(interval.EndSecond);
	}

	public DayOfWeek StartDay { get; }
	public DayOfWeek EndDay { get; }
	public string StartTime { get; }
	public string EndTime { get; }

	private static DayOfWeek GetDay(int secondOfWeek)
	{
		return (DayOfWeek)((secondOfWeek / SecondsPerDay % 7 + 7) % 7);
	}

	private static string GetTime(int secondOfWeek)
	{
		var time = TimeSpan.FromSeconds((secondOfWeek % SecondsPerDay + SecondsPerDay) % SecondsPerDay);
		return time.ToString(@"hh\:mm");
	}
}
