/*
 * A success-flag result, and a covariant promise with Completed and Cancelled events.
 */
using System;

namespace Mobile.Domain.Promises
{
    public interface IPromiseResult
    {
        bool Succeed { get; }
    }

    public interface IPromise<out TResult>
    {
        event Action<TResult>? Completed;
        event Action? Cancelled;
    }
}
