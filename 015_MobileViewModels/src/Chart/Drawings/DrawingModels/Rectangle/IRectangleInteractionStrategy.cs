/*
 * Marker interface under which the rectangle interaction strategy is exported.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;

public interface IRectangleInteractionStrategy : IRenderingModelInteractionStrategy
{
}
