/*
 * Marker interface for horizontal line placement. It adds no members to IDrawingPlacementStrategy,
 * so it only gives horizontal line placement a type of its own.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

public interface IHorizontalLinePlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
