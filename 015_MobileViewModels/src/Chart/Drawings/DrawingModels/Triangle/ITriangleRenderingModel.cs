using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

/// <summary>
/// Rendering model of a triangle drawing: its frame and a handle dot at each of its three corners.
/// </summary>
public interface ITriangleRenderingModel : IRenderingModel
{
    ITriangleFrameShape TriangleFrameShape { get; }
    IDotShape DotAShape { get; }
    IDotShape DotBShape { get; }
    IDotShape DotCShape { get; }
}
