/*
 * Creates Promise instances whose result type must derive from PromiseResult; one overload takes a
 * standard CancellationToken and the other takes IPublicCancellationToken.
 */
using System.Threading;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Async
{
    public interface IPromiseFactory
    {
        Promise<TResult> Create<TResult>(CancellationToken cancellationToken) where TResult : PromiseResult;

        Promise<TResult> Create<TResult>(IPublicCancellationToken cancellationToken) where TResult : PromiseResult;
    }
}
