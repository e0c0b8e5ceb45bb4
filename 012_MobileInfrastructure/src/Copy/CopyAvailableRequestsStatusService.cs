using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy;

namespace Mobile.Infrastructure.Copy
{
    /// <summary>
    /// Staggers the copy requests: first the strategy list and plant statuses, then the followers once
    /// either of those has answered, then everything else once the followers have loaded. The status
    /// only moves forward, so a later reload of an earlier stage changes nothing.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(ICopyAvailableRequestsStatusService), typeof(ICopyAvailableRequestsStatusReader))]
    public class CopyAvailableRequestsStatusService : ICopyAvailableRequestsStatusService
    {
        public AvailableStatus Status { get; private set; } = AvailableStatus.FilteredStrategiesRequestsAllowed;

        public event Action StatusChanged;

        public void SetFilteredStrategiesLoaded() => Advance(AvailableStatus.FollowersRequestsAllowed);

        public void SetPlantStatusesLoaded() => Advance(AvailableStatus.FollowersRequestsAllowed);

        public void SetFollowersLoaded() => Advance(AvailableStatus.AllRequestsAllowed);

        private void Advance(AvailableStatus status)
        {
            if (status <= Status)
                return;

            Status = status;
            StatusChanged.Raise();
        }
    }
}
