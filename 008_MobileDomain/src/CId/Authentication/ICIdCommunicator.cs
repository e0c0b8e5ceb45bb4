/*
 * Request channel to the identity service, offering both promise-based and task-based sending.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.Authentication;

using Application.Ready;

public interface ICIdCommunicator : IRequestAsPromiseSender, IRequestAsTaskSender, ICommunicator
{
    /// <summary>
    /// The new modifier hides the inherited promise send, so calls made through this interface bind
    /// to this signature.
    /// </summary>
    new IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, IPublicCancellationToken cancellationToken);

    /// <summary>
    /// Typed send with its own timeout and cancellation; TResponse must be a reference type.
    /// </summary>
    Task<RequestResult<TResponse>> SendRequestAsTaskWithTimeout<TResponse>
        (object request, TimeSpan timeout, IPublicCancellationToken cancellationToken) where TResponse : class;
}
