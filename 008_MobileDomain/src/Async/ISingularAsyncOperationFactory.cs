/*
 * Creates a named operation from an async callback that receives a cancellation token; the second
 * overload's callback also receives a nullable object argument ahead of the token.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async
{
    public interface ISingularAsyncOperationFactory
    {
        ISingularAsyncOperation Create(string operationName, Func<IPublicCancellationToken, Task> asyncCallback);
        ISingularAsyncOperation Create(string operationName, Func<object?, IPublicCancellationToken, Task> asyncCallback);
    }
}
