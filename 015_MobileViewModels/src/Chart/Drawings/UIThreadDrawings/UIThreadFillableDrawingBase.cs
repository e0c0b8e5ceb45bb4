/*
 * An abstract base that adds a fill colour and a fill opacity percentage to a UI-thread drawing;
 * the constructor only forwards to UIThreadDrawingBase and leaves both fill values to be set
 * later.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public abstract class UIThreadFillableDrawingBase : UIThreadDrawingBase, IUIThreadFillableDrawing
{
    protected UIThreadFillableDrawingBase(string drawingId, string? originalDrawingId, UIThreadDrawingType drawingType, bool isPrototype)
        : base(drawingId, originalDrawingId, drawingType, isPrototype)
    {
    }

    public Argb FillArgb { get; set; }
    public int FillOpacityPercent { get; set; }
}
