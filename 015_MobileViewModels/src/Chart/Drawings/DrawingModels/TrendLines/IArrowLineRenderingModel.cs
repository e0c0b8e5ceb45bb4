/*
 * Extends the beam rendering model with one arrow shape, so arrow lines reuse every beam member.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IArrowLineRenderingModel : IBeamRenderingModel
{
    IArrowShape ArrowShape { get; }
}
