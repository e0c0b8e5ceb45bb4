/*
 * Outcome types for background work: a success flag plus the task's exception, which the executor
 * leaves null on success, and a generic variant that also carries the delegate's return value.
 */
using System;

namespace Mobile.Domain.Promises;

public class BackgroundPromiseResult : PromiseResult
{
    public BackgroundPromiseResult(bool succeed, Exception exception)
        : base(succeed)
    {
        Exception = exception;
    }

    public Exception Exception { get; }
}

public class BackgroundPromiseResult<T> : BackgroundPromiseResult
{
    public BackgroundPromiseResult(bool succeed, T innerResult, Exception exception)
        : base(succeed, exception)
    {
        InnerResult = innerResult;
    }

    public T InnerResult { get; }
}
