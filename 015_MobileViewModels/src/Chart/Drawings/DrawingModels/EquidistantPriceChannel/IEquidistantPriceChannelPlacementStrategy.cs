/*
 * Adds no members to IDrawingPlacementStrategy. It only marks the channel's placement strategy as
 * a distinct type.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
