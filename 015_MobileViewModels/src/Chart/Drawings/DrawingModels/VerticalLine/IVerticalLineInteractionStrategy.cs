/*
 * Adds no members; it gives vertical lines their own interaction strategy type.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

public interface IVerticalLineInteractionStrategy : IRenderingModelInteractionStrategy
{
}
