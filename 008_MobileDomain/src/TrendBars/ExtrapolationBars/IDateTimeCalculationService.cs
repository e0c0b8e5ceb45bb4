/*
 * Maps times to bar indexes and back. The index lookups return int? and can come back null, one
 * overload chooses the rounding with RoundedTo, and open times come either interpolated or plain.
 */
using System;

namespace Mobile.Domain.TrendBars.ExtrapolationBars
{
    public interface IDateTimeCalculationService
    {
        int? GetIndexByInterpolatedOpenTime(DateTime dateTime);
        int? GetIndexByInterpolatedOpenTime(DateTime dateTime, RoundedTo roundedTo);
        DateTime GetInterpolatedOpenTime(int index);
        DateTime GetOpenTime(int index);
    }
}
