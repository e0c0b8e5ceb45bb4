/*
 * Finds the multiplier in force at a moment by scanning tiers from last to first and returning the
 * first one whose weekday and time are at or before that moment. Tiers are expected in ascending
 * order starting from Sunday.
 */
using Core.Container;

namespace Mobile.Domain.Symbols.GuaranteedStopLoss;

/// <summary>
///     Service to calculate a time based multiplier for a <see cref="GslSchedule" />.
/// </summary>
[Export(InstanceKind.BoundLifetime, typeof(IGslScheduleService))]
public sealed class GslScheduleService : IGslScheduleService
{
    public decimal GetMultiplier(GslSchedule gslSchedule, DateTime dateTime)
    {
        IList<GslScheduleTier> tiers = gslSchedule.Tiers;

        for (int i = tiers.Count - 1; i >= 0; i--)
        {
            GslScheduleTier currentTier = tiers[i];

            if (dateTime.DayOfWeek > currentTier.DayOfWeek)
                return currentTier.Multiplier;

            if (dateTime.DayOfWeek == currentTier.DayOfWeek && dateTime.TimeOfDay >= currentTier.Time)
                return currentTier.Multiplier;
        }

        // Before the week's first tier, the last tier still applies: with tiers Mon 00:00 ×1 and
        // Fri 21:00 ×2, Sunday gives ×2.
        return tiers.Last().Multiplier;
    }
}
