/*
 * Lets any caller raise Duplicated through RaiseDuplicated, so senders and listeners share one
 * object.
 */
using System;

namespace Mobile.Domain.Watchlist
{
    public interface IWatchlistDuplicatedNotificationService
    {
        event Action Duplicated;
        void RaiseDuplicated();
    }    
}
