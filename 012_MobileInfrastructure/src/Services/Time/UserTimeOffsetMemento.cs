/*
 * Holds the stored user time offset as one persistable root memento.
 */
using Mobile.Domain.Persistence;
using System;

namespace Mobile.Infrastructure.Services.Time
{
    public class UserTimeOffsetMemento : IRootMemento, IStorableMemento
    {
        public TimeSpan TimeOffset { get; set; }
    }
}
