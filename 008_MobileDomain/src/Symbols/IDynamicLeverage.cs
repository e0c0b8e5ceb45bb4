/*
 * Named leverage with a description and a mutable tier list. UpdateFrom takes another instance,
 * and Updated is a parameterless event.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Symbols
{
    public interface IDynamicLeverage : IDomainObjectWithId
    {
        string Name { get; }
        string Description { get; }
        IList<DynamicLeverageTier> Tiers { get; }

        void UpdateFrom(IDynamicLeverage other);

        event Action Updated;
    }
}
