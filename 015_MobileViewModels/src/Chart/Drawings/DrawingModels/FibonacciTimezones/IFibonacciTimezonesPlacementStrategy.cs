/*
 * Marker interface for Fibonacci time zones placement; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

public interface IFibonacciTimezonesPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
