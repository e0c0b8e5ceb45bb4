namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

public interface IHorizontalLinePlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
