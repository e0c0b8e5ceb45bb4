/*
 * Disposable operation that can be started with an optional state object and completion callback,
 * cancelled, and asked whether it has completed.
 */
using System;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async
{
    public interface ISingularAsyncOperation : IDisposable
    {
        bool IsCompleted { get; }
        void Start(object? state = null, Action? onComplete = null);
        void Cancel();
    }
}
