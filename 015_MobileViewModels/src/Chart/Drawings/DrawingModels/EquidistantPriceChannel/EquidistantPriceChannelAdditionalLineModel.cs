/*
 * Holds the parallel line's shape and its middle marker dot. The references are fixed at
 * construction, while the strategies change the shapes' own properties.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public sealed class EquidistantPriceChannelAdditionalLineModel : IEquidistantPriceChannelAdditionalLineModel
{
	public EquidistantPriceChannelAdditionalLineModel(ILineShape lineShape, IDotShape dotShape)
	{
		LineShape = lineShape;
		MiddleMarkerShape = dotShape;
	}

	public ILineShape LineShape { get; }
	public IDotShape MiddleMarkerShape { get; }
}
