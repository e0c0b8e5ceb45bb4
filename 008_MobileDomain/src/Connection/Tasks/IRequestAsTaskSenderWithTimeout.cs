/*
 * Adds to the Task-based request sender a variant that takes a timeout as well as a cancellation
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Domain.Connection.Tasks
{
    public interface IRequestAsTaskSenderWithTimeout : IRequestAsTaskSender
    {
        Task<RequestResult<TResponse>> SendRequestAsTaskWithTimeout<TResponse>(object request, TimeSpan timeout, CancellationToken cancellationToken)
            where TResponse : class;
    }
}
