/*
 * Returns a decimal multiplier from a GslSchedule for a given DateTime.
 */
using System;

namespace Mobile.Domain.Symbols.GuaranteedStopLoss
{
    public interface IGslScheduleService
    {
        decimal GetMultiplier(GslSchedule gslSchedule, DateTime dateTime);
    }
}
