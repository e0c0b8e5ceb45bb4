/*
 * Turns raw per-day symbol statistics, a starting balance and a period into aggregated statistics.
 */
using Mobile.Domain.Statistic;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Server.Statistic;

public interface ISymbolDayStatisticCalculator
{
	IAggregatedSymbolDayStatistic GetCalculateStatistics(ISymbolDayStatistic[] rawAllStatistics, decimal startingBalance, IPeriod period);
}
