using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

/// <summary>
/// Rendering model of a vertical line drawing: the line and the dot it is dragged by.
/// </summary>
public interface IVerticalLineRenderingModel : IRenderingModel
{
    ILineShape LineShape { get; }
    IDotShape CentralDot { get; }
    void UpdateCoordinates(double x, double top, double bottom);
    void UpdateX(double newX);
}
