/*
 * Contract for sending a request object and awaiting a typed response wrapped in a RequestResult.
 * The request can be cancelled through either the project's public cancellation token or a
 * standard CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Connection.Tasks
{
    public interface IRequestAsTaskSender
    {
        Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken)
            where TResponse : class;

        Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken)
            where TResponse : class;
    }
}
