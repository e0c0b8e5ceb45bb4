/*
 * One Fibonacci level: its percentage, its line and text shapes, and switches for showing the
 * price and for visibility.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

public interface ILevelRenderingModel
{
	double Percentage { get; }
	ILineShape LineShape { get; }
	ITextShape TextShape { get; }
	bool ShowPrice { get; set; }
	bool IsVisible { get; set; }
}
