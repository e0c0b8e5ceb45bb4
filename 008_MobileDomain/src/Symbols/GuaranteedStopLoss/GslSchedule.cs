/*
 * A guaranteed-stop-loss schedule with an id, a name and a list of tiers. IsDefault is fixed from
 * the id at construction. UpdateFrom replaces the name and tiers while the id and default flag
 * stay the same.
 */
namespace Mobile.Domain.Symbols.GuaranteedStopLoss;

public sealed class GslSchedule
{
    public const long DefaultGslScheduleId = 1L;

    public GslSchedule(long id,
        string name,
        bool isDeleted,
        IList<GslScheduleTier> tiers)
    {
        Id = id;
        Name = name;
        Tiers = tiers;
        IsDefault = Id == DefaultGslScheduleId;
    }

    public long Id { get; }

    public string Name { get; private set; }

    public IList<GslScheduleTier> Tiers { get; private set; }

    public bool IsDefault { get; }

    public void UpdateFrom(GslSchedule other)
    {
        Name = other.Name;
        // The same list instance is now shared with the other schedule.
        Tiers = other.Tiers;
    }
}
