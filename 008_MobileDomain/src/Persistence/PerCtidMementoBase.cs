/*
 * Generic persisted root holding a default item plus a dictionary of items keyed by long values.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Persistence
{
    public class PerCtidMementoBase<T> : IRootMemento, IStorableMemento
        where T : class
    {
        public T? DefaultItem { get; set; }
        public Dictionary<long, T> Items { get; set; } = new();
    }
}
