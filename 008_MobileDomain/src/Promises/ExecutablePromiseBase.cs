/*
 * Base for promises that start their own work: derived classes implement Begin to launch it and
 * return a promise for it. The parameterless constructor uses CancellationToken.None.
 */
using System.Threading;

namespace Mobile.Domain.Promises;

public abstract class ExecutablePromiseBase<TResult> : Promise<TResult>, IExecutablePromise<TResult>
    where TResult : PromiseResult
{
    protected ExecutablePromiseBase()
        : this(CancellationToken.None)
    {
    }

    protected ExecutablePromiseBase(CancellationToken cancellationToken)
        : base(cancellationToken)
    {
    }
    
    public abstract IPromise<TResult> Begin();
}
