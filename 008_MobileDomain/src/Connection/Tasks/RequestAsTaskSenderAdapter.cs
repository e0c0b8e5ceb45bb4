/*
 * Adapts a promise-based request sender to Task-based calls, with an optional timeout. Each call
 * throws at once if cancellation is already requested, awaits the promise and checks cancellation
 * again. It then casts the untyped response to TResponse and returns it in a RequestResult with
 * the promise's success flag and error.
 */
using Mobile.Domain.Promises;
using Core.Tools.Cancellation;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Connection.Tasks;

public class RequestAsTaskSenderAdapter : IRequestAsTaskSenderWithTimeout
{
    private readonly IRequestAsPromiseSender _requestAsPromiseSender;
    private readonly IPowerConsumingMainThreadTimerFactory _timeoutTimerFactory;

    public RequestAsTaskSenderAdapter(IRequestAsPromiseSender requestAsPromiseSender,
                                      IPowerConsumingMainThreadTimerFactory timeoutTimerFactory)
    {
        _requestAsPromiseSender = requestAsPromiseSender;
        _timeoutTimerFactory = timeoutTimerFactory;
    }

    public async Task<RequestResult<TResponse>> SendRequestAsTaskWithTimeout<TResponse>(object request,
                                                                                        TimeSpan timeout,
                                                                                        CancellationToken cancellationToken)
        where TResponse : class
    {
        if (cancellationToken.IsCancellationRequested)
        {
            // Checked before sending, so no request goes out once the token is cancelled.
            throw new TaskCanceledException();
        }

        // The timeout is applied through WrapWithTimeout using the injected timer factory; expiry
        // is detected below as a TimeoutError.
        var promiseResult = await _requestAsPromiseSender
                                  .SendRequestAsPromise(request, cancellationToken)
                                  .WrapWithTimeout(_timeoutTimerFactory, timeout);

        // A timeout surfaces as an OperationCanceledException rather than as a failed
        // RequestResult.
        if (promiseResult.Error is TimeoutError)
        {
            throw new OperationCanceledException();
        }

        // Cancellation during the wait takes priority over any result that arrived, and throws.
        if (cancellationToken.IsCancellationRequested)
        {
            throw new TaskCanceledException();
        }

        // as yields null when the response is missing or of another type, without throwing.
        var taskResult = promiseResult.Response as TResponse;
        return new RequestResult<TResponse>(promiseResult.Succeed, taskResult, promiseResult.Error);
    }

    public async Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken)
        where TResponse : class
    {
        if (cancellationToken.IsCancellationRequested)
        {
            throw new TaskCanceledException();
        }

        var promiseResult = await _requestAsPromiseSender.SendRequestAsPromise(request, cancellationToken);

        if (cancellationToken.IsCancellationRequested)
        {
            throw new TaskCanceledException();
        }

        var taskResult = promiseResult.Response as TResponse;
        return new RequestResult<TResponse>(promiseResult.Succeed, taskResult, promiseResult.Error);
    }

    /// <summary>
    /// Forwards the underlying System.Threading token; this overload applies no timeout.
    /// </summary>
    public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken)
        where TResponse : class
        => SendRequestAsTask<TResponse>(request, cancellationToken.SystemThreadingToken);
}
