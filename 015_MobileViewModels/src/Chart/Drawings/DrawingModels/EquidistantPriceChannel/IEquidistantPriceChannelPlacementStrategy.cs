using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
