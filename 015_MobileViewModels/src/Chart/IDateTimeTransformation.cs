/*
 * Time-axis mapping state: end index, x coordinate, zoom parameters, and the end of the available
 * data.
 */
namespace Mobile.ViewModels.Chart;

public interface IDateTimeTransformation
{
    int EndIndex { get; }
    ChartXCoordinate XCoordinate { get; }
    IZoomParameters ZoomParameters { get; }
    int EndOfAvailableDataIndex { get; }
}
