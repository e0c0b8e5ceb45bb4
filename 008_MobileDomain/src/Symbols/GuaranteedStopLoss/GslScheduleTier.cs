namespace Mobile.Domain.Symbols.GuaranteedStopLoss;

/// <summary>
///     Represents a specific time of the day, when the multiplier of a <see cref="GslSchedule" /> is changed.
/// </summary>
public sealed class GslScheduleTier
{
    public GslScheduleTier(DayOfWeek dayOfWeek,
        TimeSpan time,
        decimal multiplier)
    {
        DayOfWeek = dayOfWeek;
        Time = time;
        Multiplier = multiplier;
    }

    /// <summary>
    /// Together with Time, this marks a point within a week; GslScheduleService relies on tiers
    /// ordered by this pair.
    /// </summary>
    public DayOfWeek DayOfWeek { get; }

    public TimeSpan Time { get; }

    public decimal Multiplier { get; }
}
