/*
 * Base for promises that no token can cancel: its protected constructor always passes
 * CancellationToken.None to Promise.
 */
using System.Threading;

namespace Mobile.Domain.Promises;

public class PromiseWithoutCancellationToken<TResult> : Promise<TResult> where TResult : PromiseResult
{
    protected PromiseWithoutCancellationToken()
        : base(CancellationToken.None)
    {
    }
}
