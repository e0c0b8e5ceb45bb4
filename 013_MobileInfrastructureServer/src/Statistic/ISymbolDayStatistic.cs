using System;

namespace Mobile.Infrastructure.Server.Statistic;

/// <summary>
/// Statistics for one symbol on one date, split into long and short sides. Profits, losses,
/// commissions, volumes and durations are decimal; trade counts are long. Durations are in seconds,
/// e.g. an average of 90 means one and a half minutes. Volume is in USD regardless of the symbol.
/// </summary>
public interface ISymbolDayStatistic
{
	/// <summary> Идентификатор символа </summary>
	long SymbolId { get; }

	/// <summary> Дата </summary>
	DateTime Date { get; }

	/// <summary> Положительная прибыль для покупок по символу </summary>
	decimal PositiveNetProfitLong { get; }

	/// <summary> Отрицательная прибыль для покупок по символу </summary>
	decimal NegativeNetProfitLong { get; }

	/// <summary> Положительная прибыль для продаж по символу </summary>
	decimal PositiveNetProfitShort { get; }

	/// <summary> Отрицательная прибыль для продаж по символу </summary>
	decimal NegativeNetProfitShort { get; }

	/// <summary> Комиссии на покупках по символу </summary>
	decimal CommissionLong { get; }

	/// <summary> Комиссии на продажах по символу </summary>
	decimal CommissionShort { get; }

	/// <summary> Выйгрышные сделки с покупками по символу </summary>
	long WinningTradesLong { get; }

	/// <summary> Выйгрышные сделки с продажами по символу </summary>
	long WinningTradesShort { get; }

	/// <summary> Макс прибыль на покупках по символу </summary>
	decimal LargestWinningTradeLong { get; }

	/// <summary> Макс прибыль на продажах по символу </summary>
	decimal LargestWinningTradeShort { get; }

	/// <summary> Проигрышные сделки с покупками по символу </summary>
	long LosingTradesLong { get; }

	/// <summary> Проигрышные сделки с продажами по символу </summary>
	long LosingTradesShort { get; }

	/// <summary> Макс убыток на покупках </summary>
	decimal LargestLosingTradeLong { get; }

	/// <summary> Макс убыток на продажах </summary>
	decimal LargestLosingTradeShort { get; }

	/// <summary> Всего пипсов выйгранно на покупках </summary>
	decimal TotalPipsWonLong { get; }

	/// <summary> Всего пипсов выйгранно на продажах </summary>
	decimal TotalPipsWonShort { get; }

	/// <summary> Средняя продолжительность покупок в секундах </summary>
	decimal AverageTradeDurationLongInSeconds { get; }

	/// <summary> Средняя продолжительность продаж в секундах </summary>
	decimal AverageTradeDurationShortInSeconds { get; }

	/// <summary> Объем торгов в USD на покупках </summary>
	decimal UsdVolumeTradedLong { get; }

	/// <summary> Объем торгов в USD на продажах </summary>
	decimal UsdVolumeTradedShort { get; }
}
