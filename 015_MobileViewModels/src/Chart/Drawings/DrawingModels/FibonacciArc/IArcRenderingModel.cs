using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciArc;

/// <summary>
/// One level of a Fibonacci arc: the arc at Percentage of the pivot line and its label.
/// </summary>
public interface IArcRenderingModel
{
	double Percentage { get; }

	bool IsVisible { get; set; }

	IArcShape ArcShape { get; }

	ITextShape TextShape { get; }
}
