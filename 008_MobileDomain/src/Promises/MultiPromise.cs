using System.Collections.Generic;
using System.Threading;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.Promises;

/// <summary>
/// Non-generic entry point, so the result type is inferred from the list. The overload without a
/// token passes CancellationToken.None.
/// </summary>
public class MultiPromise
{
    public static MultiPromise<TResult> CreateFrom<TResult>(IList<IPromise<TResult>> promises)
        where TResult : PromiseResult
    {
        return new MultiPromise<TResult>(promises, CancellationToken.None);
    }
    
    public static MultiPromise<TResult> CreateFrom<TResult>(IList<IPromise<TResult>> promises, CancellationToken cancellationToken)
        where TResult : PromiseResult
    {
        return new MultiPromise<TResult>(promises, cancellationToken);
    }

    /// <summary>
    /// Server requests whose replies differ in type, waited for together; each counts by its plain
    /// ServerResult.
    /// </summary>
    public static MultiPromise<ServerResult> CreateFrom(params IPromise<ServerResult>[] promises)
    {
        return new MultiPromise<ServerResult>(promises, CancellationToken.None);
    }
}
