/*
 * Holds the state that every UI-thread drawing shares. The identity (id, optional original id,
 * type and prototype flag) is fixed by the constructor. Selection, lock, colour, opacity, dash,
 * width and magnet settings can be changed later. Setting a property never raises an event by
 * itself. Listeners only hear of a change when outside code calls the matching public Raise
 * method, so callers choose when each event fires.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Identity, selection and the line settings every UI-thread drawing has. The Raise methods are
/// called by the repository after it applied a message from the main thread.
/// </summary>
public abstract class UIThreadDrawingBase : IUIThreadDrawing
{
    protected UIThreadDrawingBase(string drawingId, string? originalDrawingId, UIThreadDrawingType drawingType, bool isPrototype)
    {
        DrawingId = drawingId;
        OriginalDrawingId = originalDrawingId;
        DrawingType = drawingType;
        IsPrototype = isPrototype;
    }

    public string DrawingId { get; }

    public string? OriginalDrawingId { get; }

    public UIThreadDrawingType DrawingType { get; }

    public bool IsPrototype { get; }

    /// <summary>
    /// A new drawing starts with nothing selected.
    /// </summary>
    public SelectedShape SelectedShape { get; set; } = SelectedShape.Nothing;

    public bool IsLocked { get; set; }

    public Argb Argb { get; set; }

    public int OpacityPercent { get; set; }

    public int LineDash { get; set; }

    public int LineWidth { get; set; }

    public MagnetType MagnetType { get; set; }

    public int PointsSentToMainThread { get; set; }

    public event Action<IUIThreadDrawing>? SettingsChanged;

    public event Action<IUIThreadDrawing>? PointsChangedFromMainThread;

    public event Action<IUIThreadDrawing>? SelectedShapeChangedFromMainThread;

    /// <summary>
    /// Each Raise method passes this drawing to the listeners on the calling thread. With no
    /// subscribers, the null-conditional call does nothing.
    /// </summary>
    public void RaiseSettingsChanged() => SettingsChanged?.Invoke(this);

    public void RaisePointsChangedFromMainThread() => PointsChangedFromMainThread?.Invoke(this);

    public void RaiseSelectedShapeChangedFromMainThread() => SelectedShapeChangedFromMainThread?.Invoke(this);

    /// <summary>
    /// The text is the type followed by the id; a TrendLine with id 7 reads "TrendLine 7".
    /// </summary>
    public override string ToString() => $"{DrawingType} {DrawingId}";
}
