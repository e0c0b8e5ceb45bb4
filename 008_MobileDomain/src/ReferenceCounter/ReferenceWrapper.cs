/*
 * One holder's handle to a shared value. Dispose only raises Disposed with this wrapper and its
 * key; the subscribing ReferenceCounter decides whether the value is released.
 */
using Core.Tools.Extensions;
using Mobile.Domain.TestInstrumentation;
using System;

namespace Mobile.Domain.ReferenceCounter
{
    public sealed class ReferenceWrapper<TKey, TValue> : MemoryTrackingObject, IRW<TValue>
    {
        private readonly TKey _key;

        public ReferenceWrapper(TKey key, TValue value)
        {
            _key = key;
            Value = value;
        }

        public TValue Value { get; }

        public void Dispose()
        {
            Disposed.Raise(this, _key);
        }

        public event Action<ReferenceWrapper<TKey, TValue>, TKey> Disposed;
    }
}
