/*
 * Reference-type holder with separate UI-thread and main-thread values and per-thread change
 * events, but no old/new value events.
 */
using System;

namespace Mobile.Domain.Context
{
    public interface IThreadSafeNullableContext<T> where T : class
    {
        T UiThreadValue { get; }
        T MainThreadValue { get; }

        void SetValue(T p0);

        event Action ChangedInUiThread;
        event Action ChangedInMainThread;
    }
}
