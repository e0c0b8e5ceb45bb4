/*
 * Thrown by PromiseAwaiter.GetResult for cancelled promises; deriving from
 * OperationCanceledException lets ordinary cancellation catch blocks handle it.
 */
using System;

namespace Mobile.Domain.Promises;

public class PromiseCancelledException : OperationCanceledException
{
    public PromiseCancelledException() : base("A promise was cancelled.") { }
}
