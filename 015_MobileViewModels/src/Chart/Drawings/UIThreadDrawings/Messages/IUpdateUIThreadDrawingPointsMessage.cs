namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

/// <summary>
/// Sent toward the UI thread when a drawing's points changed on the main thread.
/// </summary>
public interface IUpdateUIThreadDrawingPointsMessage
{
    string DrawingId { get; }
}
