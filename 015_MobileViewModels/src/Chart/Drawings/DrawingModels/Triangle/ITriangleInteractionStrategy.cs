/*
 * Marker interface binding the triangle interaction strategy.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;

public interface ITriangleInteractionStrategy : IRenderingModelInteractionStrategy
{
}
