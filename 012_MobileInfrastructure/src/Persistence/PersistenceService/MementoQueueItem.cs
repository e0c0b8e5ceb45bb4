/*
 * A queue entry pairing a memento identity with its type. Equality and hashing use Identity alone,
 * and Type is ignored.
 */
using System;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    public readonly struct MementoQueueItem : IEquatable<MementoQueueItem>
    {
        public string Identity { get; }
        public Type Type { get; }
        public MementoQueueItem(string identity, Type type)
        {
            Identity = identity;
            Type = type;
        }

        /// <summary>
        /// Comparing only Identity is what lets MementoesLoadingQueue.Remove find an entry by
        /// building a new item from the identity. Two items with the same identity and different
        /// types compare equal.
        /// </summary>
        public bool Equals(MementoQueueItem other)
        {
            return Identity == other.Identity;
        }

        public override bool Equals(object? obj)
        {
            return obj is MementoQueueItem other && Equals(other);
        }

        /// <summary>
        /// Kept consistent with Equals by hashing only Identity.
        /// </summary>
        public override int GetHashCode()
        {
            return Identity.GetHashCode();
        }

        public override string ToString()
        {
            return $"{nameof(MementoQueueItem)}({nameof(Identity)}: '{Identity}', {nameof(Type)}: '{Type.Name}')";
        }
    }
}
