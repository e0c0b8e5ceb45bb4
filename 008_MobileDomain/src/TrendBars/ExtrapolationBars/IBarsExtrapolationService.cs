/*
 * Converts between bar index and bar open time in both directions, each measured from the same
 * anchor, a start bar index and a UTC start date.
 */
using System;

namespace Mobile.Domain.TrendBars.ExtrapolationBars
{
    public interface IBarsExtrapolationService
    {
        int GetBarIndex(DateTime searchBarDate, int startBarIndex, DateTime startDateUtc);
        DateTime GetBarOpenTime(int searchBarIndex, int startBarIndex, DateTime startDateUtc);
    }
}
