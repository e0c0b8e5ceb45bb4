using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

/// <summary>
/// Sent toward the main thread when a drawing's points were edited on the UI thread; the type picks
/// the handler that applies it.
/// </summary>
public interface IUpdateMainThreadDrawingPointsMessage
{
    string DrawingId { get; }

    UIThreadDrawingType DrawingType { get; }
}
