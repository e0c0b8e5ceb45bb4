/*
 * Marker interface for Fibonacci expansion placement; it adds no members of its own.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

public interface IFibonacciExpansionPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
