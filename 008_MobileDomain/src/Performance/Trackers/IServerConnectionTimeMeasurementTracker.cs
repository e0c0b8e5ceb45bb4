/*
 * Records connection timing between a start mark and a connected mark, and reports it as tech
 * data.
 */
namespace Mobile.Domain.Performance.Trackers
{
    public interface IServerConnectionTimeMeasurementTracker : ITechDataProvider, IServerMeasurementTracker
    {
        void MarkConnectionStarted();

        void MarkConnected();
    }
}
