/*
 * Marker interface for Fibonacci time zones interaction; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;

public interface IFibonacciTimezonesInteractionStrategy : IRenderingModelInteractionStrategy
{
}
