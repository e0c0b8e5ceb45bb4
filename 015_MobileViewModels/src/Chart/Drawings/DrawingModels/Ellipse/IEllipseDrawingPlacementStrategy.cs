/*
 * Marker type under which the ellipse placement strategy is exported.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

public interface IEllipseDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
