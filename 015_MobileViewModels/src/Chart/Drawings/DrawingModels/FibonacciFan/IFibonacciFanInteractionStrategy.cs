/*
 * Marker interface for Fibonacci fan interaction; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

public interface IFibonacciFanInteractionStrategy : IRenderingModelInteractionStrategy
{
}
