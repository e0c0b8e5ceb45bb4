/*
 * Marker interface binding the beam placement strategy; all of its behaviour comes from the
 * general placement contract.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IBeamDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
