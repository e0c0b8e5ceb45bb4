/*
 * Returns the rendering-model interaction strategy for a drawing type. DrawingsControllerFactory
 * gives the same provider to each controller it builds.
 */
using Mobile.ViewModels.Chart.Drawings.DrawingModels;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;
using Core.Container;
using StrongInject;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IRenderingModelInteractionStrategyProvider
{
    IRenderingModelInteractionStrategy GetStrategy(UIThreadDrawingType drawingType);
}
