/*
 * Shapes of a channel's additional line: the line and its middle marker dot.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelAdditionalLineModel
{
	ILineShape LineShape { get; }
	IDotShape MiddleMarkerShape { get; }
}
