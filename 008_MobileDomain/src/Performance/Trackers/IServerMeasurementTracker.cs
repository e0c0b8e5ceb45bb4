/*
 * A Reset call and a readiness-change event shared by both server timing trackers.
 */
using System;

namespace Mobile.Domain.Performance.Trackers
{
    public interface IServerMeasurementTracker
    {
        void Reset();

        event Action AllMeasurementsReadyChanged;
    }
}
