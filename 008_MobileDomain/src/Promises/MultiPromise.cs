using System.Collections.Generic;
using System.Threading;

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
}
