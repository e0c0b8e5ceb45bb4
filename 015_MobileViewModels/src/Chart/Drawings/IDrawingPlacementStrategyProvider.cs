/*
 * Maps a drawing type to the strategy used while a new drawing of that type is being placed on the
 * chart. DrawingsControllerFactory passes one provider instance to every controller it creates.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IDrawingPlacementStrategyProvider
{
    IDrawingPlacementStrategy GetStrategy(UIThreadDrawingType drawingType);
}
