/*
 * Contract for drawing a three-point line model; FibonacciTimezonesRenderer uses it for the pivot
 * line.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

namespace Mobile.Views.Drawings;

public interface IThreePointsLineRenderer
{
    void Render(IThreePointsLineModel model, bool isSelected, in DrawingsRendererArgs drawingArgs, bool isLocked);
}
