/*
 * Rendering model of an equidistant price channel. It holds the main three-point line, the
 * additional line, the frame and a text shape, and it has a settable three-point placement state.
 * It keeps separate rendering and tap bounds, a lock flag and the drawing type. Select takes a
 * domain SelectedShape, while SelectedShape returns the view shape that is currently selected.
 */
using Mobile.ViewModels.Extensions;
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public interface IEquidistantPriceChannelRenderingModel : IRenderingModel
{
    ThreePointsPlacementState PlacementState { get; set; }
    Bounds RenderingBounds { get; }
    Bounds TapBounds { get; }
    String InstanceId { get; }
    Boolean IsLocked { get; set; }
    UIThreadDrawingType DrawingType { get; }
    ITextShape TextShape { get; }
    IThreePointsLineModel MainThreePointsLineModel { get; }
    IEquidistantPriceChannelAdditionalLineModel AdditionalLineModel { get; }
    IEquidistantPriceChannelFrameShape FrameShape { get; }
    void Select(SelectedShape selectedShape);
    IShape SelectedShape { get; }
}
