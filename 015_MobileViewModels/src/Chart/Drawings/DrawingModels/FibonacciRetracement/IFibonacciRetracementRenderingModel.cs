using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciRetracement;

/// <summary>
/// Rendering model of a Fibonacci retracement: the pivot line between the two anchor points and one
/// horizontal level per retracement percentage, placed by IFibonacciLevelsService.
/// </summary>
public interface IFibonacciRetracementRenderingModel : IFibonacciPivotRenderingModel
{
	string InstanceId { get; }
	bool IsLocked { get; set; }
	UIThreadDrawingType DrawingType { get; }
	Bounds RenderingBounds { get; }
	Bounds TapBounds { get; }
	IChartSymbolWrapper ChartSymbolWrapper { get; }
	ILevelRenderingModel[] Levels { get; set; }
	int OpacityPercent { get; set; }
	void Select(SelectedShape selectedShape);
	IShape? SelectedShape { get; }
}
