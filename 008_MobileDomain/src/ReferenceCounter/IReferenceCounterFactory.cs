/*
 * Creates a reference counter from a function that maps a key to a value.
 */
using System;

namespace Mobile.Domain.ReferenceCounter
{
    public interface IReferenceCounterFactory
    {
        IReferenceCounter<TKey, TValue> Create<TKey, TValue>(Func<TKey, TValue> itemsFactory);
    }
}
