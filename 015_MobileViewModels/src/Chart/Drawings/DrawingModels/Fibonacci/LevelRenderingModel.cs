/*
 * One Fibonacci level: its fixed percentage, a line and a text label that cannot be dragged, and
 * flags for price display and visibility that the levels service sets.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

public class LevelRenderingModel : ILevelRenderingModel
{
	public LevelRenderingModel(double percentage, IIsLineTappedService isLineTappedService)
	{
		Percentage = percentage;
		LineShape = new LineShape(isLineTappedService, ShapeMovingInteractionKind.None);
	}

	public double Percentage { get; }
	public ILineShape LineShape { get; }
	public ITextShape TextShape { get; } = new TextShape(ShapeMovingInteractionKind.None);
	public bool ShowPrice { get; set; }
	public bool IsVisible { get; set; }
}
