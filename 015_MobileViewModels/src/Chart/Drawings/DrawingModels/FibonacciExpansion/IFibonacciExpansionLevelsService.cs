/*
 * Lets the expansion strategies fill a rendering model's levels from a drawing and then re-adjust
 * them as the frame moves.
 */
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

public interface IFibonacciExpansionLevelsService
{
    void UpdateRenderingModel(FibonacciExpansionRenderingModel renderingModel, IUIThreadFibonacciExpansion sourceDrawing, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
    /// <summary>
    /// Unlike UpdateRenderingModel, this takes no source drawing, so it works only from what the
    /// model already holds.
    /// </summary>
    void AdjustLevels(FibonacciExpansionRenderingModel renderingModel, IUIThreadTransformationsProvider uiThreadTransformationsProvider);
}
