/*
 * Marker interface binding the triangle placement strategy.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

public interface ITrianglePlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
