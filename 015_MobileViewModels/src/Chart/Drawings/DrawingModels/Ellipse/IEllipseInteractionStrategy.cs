/*
 * Marker type under which the ellipse interaction strategy is exported.
 */
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

public interface IEllipseInteractionStrategy : IRenderingModelInteractionStrategy
{
}
