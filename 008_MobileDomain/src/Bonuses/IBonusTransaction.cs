/*
 * One bonus transaction with an id: its type, note, conversion flag, decimal value and timestamp.
 */
using System;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Bonuses
{
    public interface IBonusTransaction : IDomainObjectWithId
    {
        BonusType BonusType { get; }
        string Note { get; }
        bool IsConversion { get; }
        decimal Value { get; }
        DateTime DateTime { get; }
    }
}
