/*
 * Lets the time zones strategies fill levels from a drawing and adjust them, both within the given
 * screen bounds.
 */
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

public interface IFibonacciTimezonesLevelsService
{
    void UpdateRenderingModel(FibonacciTimezonesRenderingModel renderingModel, IUIThreadFibonacciTimezones sourceDrawing, Bounds screenBounds);
    /// <summary>
    /// Takes no drawing, so it only re-positions the levels the model already holds.
    /// </summary>
    void AdjustLevels(FibonacciTimezonesRenderingModel renderingModel, Bounds screenBounds);
}
