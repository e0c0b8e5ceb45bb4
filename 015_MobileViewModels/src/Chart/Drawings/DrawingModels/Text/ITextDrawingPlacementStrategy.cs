using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public interface ITextDrawingPlacementStrategy : DrawingPlacement.IDrawingPlacementStrategy
{
}
