using System;
using Core.Container;
using Mobile.Domain.Copy.Followers.CopyingManagement;

namespace Mobile.Infrastructure.Copy.Followers.CopyingManagement
{
    /// <summary>
    /// Passes the copying service's start, stop and restart on to the monitors and the balance
    /// updating service.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICopyingManagementEventSource))]
    public class CopyingManagementEventSource : ICopyingManagementEventSource
    {
        public event Action<long, decimal> CopyingStarted;
        public event Action<long> CopyingStopped;
        public event Action<long> CopyingRestarted;

        public void RaiseCopyingStarted(long followerId, decimal deposit) => CopyingStarted?.Invoke(followerId, deposit);

        public void RaiseCopyingStopped(long followerId) => CopyingStopped?.Invoke(followerId);

        public void RaiseCopyingRestarted(long followerId) => CopyingRestarted?.Invoke(followerId);
    }
}
