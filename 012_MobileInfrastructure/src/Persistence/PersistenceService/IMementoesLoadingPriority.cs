/*
 * Gives memento types as an enumerable of Type, ordered by loading priority.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    public interface IMementoesLoadingPriority
    {
        IEnumerable<Type> MementoesByPriority { get; }
    }
}
