/*
 * Gives the UTC range of closed deals to request for the given filter settings, and reports
 * readiness through IReadyStatusProvider.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trade.History;

public interface IDealRequiredToLoadRangeService: IReadyStatusProvider
{
    (DateTime fromInUtc, DateTime toInUtc) CalculateRangeForRequestIncludingCache(IEnumerable<IHistoryFilterSymbolSettings> settings);
}
