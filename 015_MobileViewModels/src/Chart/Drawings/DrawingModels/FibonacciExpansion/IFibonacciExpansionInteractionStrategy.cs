/*
 * Marker interface for Fibonacci expansion interaction; it adds no members of its own.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

public interface IFibonacciExpansionInteractionStrategy : IRenderingModelInteractionStrategy
{
}
