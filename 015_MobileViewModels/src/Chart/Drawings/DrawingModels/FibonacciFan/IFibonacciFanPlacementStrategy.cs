/*
 * Marker interface for Fibonacci fan placement; it adds no members.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;

public interface IFibonacciFanPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
