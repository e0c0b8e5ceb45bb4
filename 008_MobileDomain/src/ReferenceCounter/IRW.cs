/*
 * Disposable wrapper around one covariant Value, returned by IReferenceCounter.GetOrCreate.
 */
using System;

namespace Mobile.Domain.ReferenceCounter
{
    public interface IRW<out TValue>
        : IDisposable
    {
        TValue Value { get; }
    }
}
