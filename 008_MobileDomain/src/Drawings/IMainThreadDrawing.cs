/*
 * Base drawing contract with identity, symbol, type, lock, magnet and selected shape. Selection
 * and point changes each come in main-thread and UI-thread variants, every one with its own setter
 * or raise method and event, so a listener can tell which side made a change.
 * NullifyOriginalDrawingId clears the reference to the drawing it came from.
 */
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Selection;
using System;

namespace Mobile.Domain.Drawings
{
    public interface IMainThreadDrawing
    {
        string InstanceId { get; }
        string OriginalDrawingId { get; }
        string SymbolName { get; }
        DrawingType DrawingType { get; }
        bool IsLocked { get; set; }
        SelectedShape SelectedShape { get; }
        MagnetType MagnetType { get; set; }
        void SetSelectedShapeFromMainThread(SelectedShape selectedShape);
        void SetSelectedShapeFromUiThread(SelectedShape selectedShape);
        void NullifyOriginalDrawingId();
        event Action<IMainThreadDrawing> PointsUpdatedFromMainThread;
        event Action<IMainThreadDrawing> PointsUpdatedFromUiThread;
        event Action<IMainThreadDrawing> SettingsChanged;
        event Action<IMainThreadDrawing> SelectedShapeChangedFromMainThread;
        event Action<IMainThreadDrawing> SelectedShapeUpdatedFromUiThread;
        void RaisePointsUpdatedFromUIThread();
        void RaisePointsUpdatedFromMainThread();
        void RaiseSettingsChanged();
    }
}
