/*
 * Computes two ranges for closed-deal history. One is a UTC request range spanning the filter
 * settings of all symbols; the other is a user-time range for one filter period, given the current
 * time and the registration date.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Trade.History;

public interface IClosingLightDealRangeCalculator
{
    (DateTime fromInUtc, DateTime toInUtc) CalculateRangeForRequestIncludingCache(
        DateTime nowInUserTime,
        DateTime futureUtc,
        DateTime registrationDateUtc,
        IEnumerable<IHistoryFilterSymbolSettings> allSettings);

    (DateTime fromInUserTime, DateTime toInUserTime) CalculateRangeInUserTime(
        DateTime settingsFromInUserTime,
        DateTime settingsToInUserTime,
        HistoryFilterPeriod period,
        DateTime nowInUserTime,
        DateTime accountRegistrationDateTimeInUserTime1);
}
