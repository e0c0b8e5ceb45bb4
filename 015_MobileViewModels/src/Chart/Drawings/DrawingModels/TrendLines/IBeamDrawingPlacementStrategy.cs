namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IBeamDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
