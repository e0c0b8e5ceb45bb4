/*
 * View model whose chart-geometry bounds can be read and set.
 */
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart;

public interface IBoundsViewModel
{
    Bounds Bounds { get; set; }
}
