namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

/// <summary>
/// Sent toward the UI thread when a drawing's settings (colour, lines, lock, ...) changed.
/// </summary>
public interface IUpdateUIThreadDrawingSettingsMessage
{
    string DrawingId { get; }
}
