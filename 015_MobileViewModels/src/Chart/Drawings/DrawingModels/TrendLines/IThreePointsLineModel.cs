/*
 * Describes a line shape plus start, end and middle dot markers.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IThreePointsLineModel
{
    ILineShape LineShape { get; }
    IDotShape StartMarkerShape { get; }
    IDotShape EndMarkerShape { get; }
    IDotShape MiddleMarkerShape { get; }
}
