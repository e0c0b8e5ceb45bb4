/*
 * Marker interface giving rectangles their own placement strategy binding.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

public interface IRectangleDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
