using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// Decides which drawings of a chart get rendering models.
  /// </summary>
  public interface IDrawingRenderingModelFilter
  {
    bool Matches(IUIThreadDrawing uiThreadDrawing);
  }
}
