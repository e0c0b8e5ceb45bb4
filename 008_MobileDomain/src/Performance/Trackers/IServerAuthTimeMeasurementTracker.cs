/*
 * Records auth timing through marks for start, request sent, authenticated and quote received, and
 * reports them as tech data.
 */
namespace Mobile.Domain.Performance.Trackers
{
    public interface IServerAuthTimeMeasurementTracker : ITechDataProvider, IServerMeasurementTracker
    {
        void MarkAuthStarted();

        void MarkAuthRequestSent();

        void MarkAuthenticated();

        void MarkQuoteReceived();
    }
}
