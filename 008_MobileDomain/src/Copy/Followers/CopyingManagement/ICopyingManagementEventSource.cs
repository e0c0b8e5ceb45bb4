/*
 * Copy lifecycle events, each paired with a Raise method that takes the same arguments. All of
 * them carry the follower id, and the start event also carries the deposit.
 */
using System;

namespace Mobile.Domain.Copy.Followers.CopyingManagement
{
    public interface ICopyingManagementEventSource
    {
        event Action<long, decimal> CopyingStarted;
        event Action<long> CopyingStopped;
        event Action<long> CopyingRestarted;
        
        void RaiseCopyingStarted(long followerId, decimal deposit);
        void RaiseCopyingStopped(long followerId);
        void RaiseCopyingRestarted(long followerId);
    }
}
