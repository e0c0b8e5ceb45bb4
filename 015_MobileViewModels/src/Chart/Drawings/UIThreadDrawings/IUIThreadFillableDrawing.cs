using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// A UI-thread drawing with a filled area (rectangle, ellipse, triangle).
/// </summary>
public interface IUIThreadFillableDrawing : IUIThreadDrawing
{
    Argb FillArgb { get; set; }

    int FillOpacityPercent { get; set; }
}
