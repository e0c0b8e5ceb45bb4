/*
 * A promise over a PromiseResult type that is started through Begin, which returns an IPromise.
 */
namespace Mobile.Domain.Promises
{
    public interface IExecutablePromise<out TResult> : IPromise<TResult>
        where TResult : PromiseResult
    {
        IPromise<TResult> Begin();
    }
}
