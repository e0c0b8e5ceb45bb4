/*
 * Combinable bit flags that choose which followers to show; for example, Active | Paused is 9.
 * Stopped is an alias of StoppedByMe, which is 2.
 */
using System;

namespace Mobile.Domain.Copy.Followers.Filter
{
    [Flags]
    public enum FollowersFilterType
    {
        None = 0,
        
        Active = 1,
        
        StoppedByMe = 2,
        
        RemovedByProvider = 4,
        Paused = 8,
        Stopped = StoppedByMe,
    }
}
