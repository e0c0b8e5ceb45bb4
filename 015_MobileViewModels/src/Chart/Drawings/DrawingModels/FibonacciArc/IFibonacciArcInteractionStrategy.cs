/*
 * Marker type under which the arc interaction strategy is exported.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

public interface IFibonacciArcInteractionStrategy : IRenderingModelInteractionStrategy
{
}
