using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

/// <summary>
/// Sent toward the UI thread to create the UI-thread copy of a drawing.
/// </summary>
public interface ICreateDrawingMessage
{
    string DrawingId { get; }

    /// <summary>
    /// Id of the drawing this one replaces (a prototype that became final), or null.
    /// </summary>
    string OriginalDrawingId { get; }

    UIThreadDrawingType DrawingType { get; }

    bool IsPrototype { get; }
}
