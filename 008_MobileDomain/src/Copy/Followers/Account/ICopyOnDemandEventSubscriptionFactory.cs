/*
 * Creates a disposable subscription from a subscribe request paired with its unsubscribe request.
 */
using System;

namespace Mobile.Domain.Copy.Followers.Account
{
    public interface ICopyOnDemandEventSubscriptionFactory
    {
        IDisposable Create<TSubscribeRequest, TUnsubscribeRequest>(TSubscribeRequest subscribeRequest, TUnsubscribeRequest unsubscribeRequest);
    }
}
