/*
 * Marker interface for Fibonacci retracement interaction; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

public interface IFibonacciRetracementInteractionStrategy : IRenderingModelInteractionStrategy
{
}
