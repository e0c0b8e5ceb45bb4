/*
 * Shares one value per key among many holders. GetOrCreate builds the value with the factory on
 * the first request and only raises the count on later ones, handing every caller its own wrapper.
 * Disposing a wrapper lowers its key's count. At zero, the value is disposed if it is disposable
 * and the key is dropped, so the next request builds a fresh value. Example: two GetOrCreate("A")
 * calls give count 2. Disposing one leaves 1 and keeps the value; disposing the other reaches 0
 * and releases it.
 */
using Core.Tools.Extensions;
using Mobile.Domain.TestInstrumentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Domain.ReferenceCounter
{
    public sealed class ReferenceCounter<TKey, TValue> : MemoryTrackingObject, IReferenceCounter<TKey, TValue>
    {
        private readonly Func<TKey, TValue> _itemsFactory;
        private readonly Dictionary<TKey, Counter<TValue>> _instances = new();

        public ReferenceCounter(Func<TKey, TValue> itemsFactory)
        {
            _itemsFactory = itemsFactory;
        }

        public IEnumerable<TValue> Values => _instances.Values.Select(counter => counter.Value);
        public IReadOnlyCollection<TKey> Keys => _instances.Keys;

        public IRW<TValue> GetOrCreate(TKey key)
        {
            if (_instances.TryGetValue(key, out var counter))
            {
                counter.Increment();
                return CreateReferenceWrapper(key, counter.Value);
            }

            var value = _itemsFactory(key);
            _instances[key] = new Counter<TValue>(value);
            return CreateReferenceWrapper(key, value);
        }

        public TValue TryGetExistingValue(TKey key)
        {
            // Looks up without creating or counting, so the caller gets no reference and default
            // is returned for an unknown key.
            return _instances.TryGetValue(key, out var counter) ? counter.Value : default;
        }

        private ReferenceWrapper<TKey, TValue> CreateReferenceWrapper(TKey key, TValue value)
        {
            var referenceWrapper = new ReferenceWrapper<TKey, TValue>(key, value);
            referenceWrapper.Disposed += OnReferenceWrapperDisposed;
            return referenceWrapper;
        }

        private void OnReferenceWrapperDisposed(ReferenceWrapper<TKey, TValue> sender, TKey key)
        {
            if (sender == null)
            {
                throw new ArgumentNullException(nameof(sender));
            }

            // Detaching first means a second Dispose of the same wrapper finds no handler and
            // cannot decrement the count again.
            sender.Disposed -= OnReferenceWrapperDisposed;
            // A key that is no longer tracked is ignored rather than treated as an error.
            if (!_instances.TryGetValue(key, out var counter))
            {
                return;
            }

            counter.Decrement();
            if (!counter.IsEmpty)
            {
                return;
            }

            counter.Value.DisposeIfDisposable();
            _instances.Remove(key);
        }
    }
}
