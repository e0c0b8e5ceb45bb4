/*
 * Starts a server-side subscription on demand and returns a handle that undoes it. Create
 * immediately launches a task that first waits until follower requests are allowed and then sends
 * the subscribe request. Disposing the handle cancels that task and awaits its outcome. It then
 * sends the unsubscribe request only if the subscribe succeeded and the communicator is still
 * ready.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Copy.Followers.Account;

[Export(typeof(ICopyOnDemandEventSubscriptionFactory))]
public class CopyOnDemandEventSubscriptionFactory : ICopyOnDemandEventSubscriptionFactory
{
    private readonly ICopyAvailableRequestsStatusReader _availableRequestsStatusReader;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

    public CopyOnDemandEventSubscriptionFactory(ICIdCommunicator cIdCommunicator,
        ICopyAvailableRequestsStatusReader availableRequestsStatusReader, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _cIdCommunicator = cIdCommunicator;
        _availableRequestsStatusReader = availableRequestsStatusReader;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
    }

    public IDisposable Create<TSubscribeRequest, TUnsubscribeRequest>(TSubscribeRequest subscribeRequest,
        TUnsubscribeRequest unsubscribeRequest)
    {
        // One private token serves each subscription. Its public token is passed both to the wait
        // and to the request, so a single Cancel reaches whichever stage is running.
        IPrivateCancellationToken requestToken = _privateCancellationTokenFactory.Create();
        Task<RequestResult<object>> responseTask = CreateResponseTask(subscribeRequest, requestToken);

        return new RelayDisposable(async () =>
        {
            requestToken.Cancel();
            // A null or failed result means the server never confirmed the subscription, so there
            // is nothing to undo.
            RequestResult<object>? subscribeResult = await responseTask.HandleCancellation();
            if (subscribeResult?.Succeed != true)
            {
                return;
            }

            // If the communicator is not ready, the unsubscribe is simply not sent. It is not
            // queued for later.
            if (_cIdCommunicator.IsReady)
            {
                _cIdCommunicator.SendRequest(unsubscribeRequest!);
            }
        });
    }

    private async Task<RequestResult<object>> CreateResponseTask<TSubscribeRequest>(TSubscribeRequest subscribeRequest,
        IPrivateCancellationToken requestToken)
    {
        // The subscribe request is held back until the available-requests reader reports that
        // follower requests are allowed.
        await _availableRequestsStatusReader.FollowersRequestsAllowedAsync(requestToken.PublicToken);
        return await _cIdCommunicator.SendRequestAsTask<object>(subscribeRequest!, requestToken.PublicToken);
    }
}
