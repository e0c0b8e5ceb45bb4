/*
 * Exported factory that returns a new, independent ReferenceCounter on every call, so counts are
 * never shared between the counters it creates.
 */
using Core.Container;
using System;

namespace Mobile.Domain.ReferenceCounter
{
    [Export(typeof(IReferenceCounterFactory))]
    public class ReferenceCounterFactory : IReferenceCounterFactory
    {
        public IReferenceCounter<TKey, TValue> Create<TKey, TValue>(Func<TKey, TValue> itemsFactory)
        {
            return new ReferenceCounter<TKey, TValue>(itemsFactory);
        }
    }
}
