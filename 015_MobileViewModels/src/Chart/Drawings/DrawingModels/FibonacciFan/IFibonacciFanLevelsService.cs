/*
 * Lets the fan strategies fill fan lines from a drawing and re-position them from the model alone.
 */
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

public interface IFibonacciFanLevelsService
{
    void UpdateRenderingModel(FibonacciFanRenderingModel renderingModel, IUIThreadFibonacciFan sourceDrawing);
    void AdjustLevels(FibonacciFanRenderingModel renderingModel);
}
