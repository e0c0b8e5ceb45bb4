/*
 * Adds no members; it gives vertical lines their own placement strategy type.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

public interface IVerticalLinePlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
