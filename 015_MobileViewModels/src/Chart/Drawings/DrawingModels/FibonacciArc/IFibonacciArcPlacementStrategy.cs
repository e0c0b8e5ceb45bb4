/*
 * Marker type under which the arc placement strategy is exported.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

public interface IFibonacciArcPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
