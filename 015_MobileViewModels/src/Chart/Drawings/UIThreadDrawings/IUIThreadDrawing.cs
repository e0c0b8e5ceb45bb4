using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// The UI-thread copy of a chart drawing, kept in step with the main-thread drawing through
/// messages. DrawingId equals the main drawing's InstanceId.
/// </summary>
public interface IUIThreadDrawing
{
    string DrawingId { get; }

    string? OriginalDrawingId { get; }

    UIThreadDrawingType DrawingType { get; }

    bool IsPrototype { get; }

    SelectedShape SelectedShape { get; set; }

    bool IsLocked { get; set; }

    Argb Argb { get; set; }

    int OpacityPercent { get; set; }

    int LineDash { get; set; }

    int LineWidth { get; set; }

    MagnetType MagnetType { get; set; }

    /// <summary>
    /// Points this chart sent to the main thread (a drag, a placement) whose return to the chart's repositories has not
    /// come back yet: this copy already has them, or newer ones.
    /// </summary>
    int PointsSentToMainThread { get; set; }

    event Action<IUIThreadDrawing>? SettingsChanged;

    event Action<IUIThreadDrawing>? PointsChangedFromMainThread;

    event Action<IUIThreadDrawing>? SelectedShapeChangedFromMainThread;

    void RaiseSettingsChanged();

    void RaisePointsChangedFromMainThread();

    void RaiseSelectedShapeChangedFromMainThread();
}
