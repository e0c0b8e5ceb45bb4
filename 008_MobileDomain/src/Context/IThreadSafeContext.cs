/*
 * Holds one value with separate readings for the UI thread and the main thread, and has per-thread
 * change events. The DidChangeValue events also pass the old and new values.
 */
using System;

namespace Mobile.Domain.Context
{
    public delegate void DidChangeValueDelegate<in T>(T oldValue, T newValue);

    public interface IThreadSafeContext<T>
    {
        T UiThreadValue { get; }
        T MainThreadValue { get; }

        void SetValue(T p0);

        event Action ChangedInUiThread;
        event Action ChangedInMainThread;
        event DidChangeValueDelegate<T> DidChangeValueInMainThread;
        event DidChangeValueDelegate<T> DidChangeValueInUIThread;
    }
}
