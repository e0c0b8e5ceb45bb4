using Mobile.ViewModels.Chart.Drawings.DrawingModels;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciFan;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciTimezones;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Rectangle;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Triangle;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;
using Core.Container;
using StrongInject;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IRenderingModelInteractionStrategyProvider
{
    IRenderingModelInteractionStrategy GetStrategy(UIThreadDrawingType drawingType);
}
