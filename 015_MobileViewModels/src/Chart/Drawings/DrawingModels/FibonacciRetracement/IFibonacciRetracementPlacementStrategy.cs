/*
 * Marker interface for Fibonacci retracement placement; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

public interface IFibonacciRetracementPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
