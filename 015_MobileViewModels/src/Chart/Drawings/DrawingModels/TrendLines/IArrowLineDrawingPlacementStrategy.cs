/*
 * Marker interface binding the arrow-line placement strategy.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IArrowLineDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
