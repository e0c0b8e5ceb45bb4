/*
 * Translates a sequence of proto trade statistics messages into per-day symbol statistics.
 */
using System.Collections.Generic;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Statistic;

public interface ISymbolDayStatisticTranslator
{
	IEnumerable<ISymbolDayStatistic> ToDomain(IEnumerable<ProtoCalculateTradeStatistics> protoCalculateTradeStatisticsList);
}
