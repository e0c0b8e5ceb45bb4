/*
 * Contract for dragging one shape of a channel rendering model so that its centre moves to the
 * given pixel position.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelMoveShapeService
{
    void MoveShape(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel, IShape shape, PixelCoordinates newCenterCoordinates);
}
