/*
 * Copying states with explicit numbers 0 to 9, so reordering the members does not change their
 * values.
 */
namespace Mobile.ViewModels.Apps.CopyApp.Copying
{
    public enum CopyingStatus
    {
        ActiveEquityStopLoss = 0,
        Started = 1,
        Stopping = 2,
        Stopped = 3,
        Error = 4,
        PartiallyCopying = 5,
        FullyCopying = 6,
        StopsOut = 7,
        SourceDisconnected = 8,
        Disconnected = 9
    }
}
