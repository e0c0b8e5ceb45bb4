/*
 * Contract for arc levels: rebuild them from the drawing, or reposition them from the model alone.
 */
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

public interface IFibonacciArcLevelsService
{
    void UpdateRenderingModel(IFibonacciArcRenderingModel renderingModel, IUIThreadFibonacciArc sourceDrawing);
    void AdjustLevels(IFibonacciArcRenderingModel renderingModel);
}
