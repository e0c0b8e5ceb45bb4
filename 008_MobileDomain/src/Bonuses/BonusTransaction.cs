/*
 * Immutable bonus transaction: the constructor copies id, bonus type, conversion flag, amount,
 * note and timestamp into get-only properties, so an instance never changes after creation.
 */
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Bonuses;

public class BonusTransaction : IBonusTransaction, IDomainObjectWithId
{
    public BonusTransaction(
        long id,
        BonusType bonusType,
        bool isConversion,
        decimal value,
        string note,
        DateTime dateTime)
    {
        DateTime = dateTime;
        Note = note;
        Value = value;
        IsConversion = isConversion;
        BonusType = bonusType;
        Id = id;
    }

    public long Id { get; }

    public BonusType BonusType { get; }

    public string Note { get; }

    /// <summary>
    /// Only transactions with this flag set count toward the sum in RealizedBonusProvider.
    /// </summary>
    public bool IsConversion { get; }

    public decimal Value { get; }

    public DateTime DateTime { get; }
}
