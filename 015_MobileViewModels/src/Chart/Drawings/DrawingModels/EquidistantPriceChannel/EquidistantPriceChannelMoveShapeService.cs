/*
 * Applies a drag of one channel shape to the rendering model's pixel geometry. The dragged shape
 * is identified by reference. The frame or the main line's middle marker translates the whole
 * channel. The additional line's middle marker shifts only that line. The main line's start or end
 * marker moves that end on both lines by the same delta. Each branch ends by refitting the frame
 * through the adjust-frame service, and the branches that change the main line also re-adjust the
 * text angle. A shape that matches none of these leaves the model unchanged.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

[Export(typeof(IEquidistantPriceChannelMoveShapeService))]
public sealed class EquidistantPriceChannelMoveShapeService : IEquidistantPriceChannelMoveShapeService
{
    private readonly IBeamAngleService _beamAngleService;
    private readonly IEquidistantPriceChannelAdjustFrameService _equidistantPriceChannelAdjustFrameService;

    public EquidistantPriceChannelMoveShapeService(IBeamAngleService beamAngleService,
                                                   IEquidistantPriceChannelAdjustFrameService equidistantPriceChannelAdjustFrameService)
    {
        _beamAngleService = beamAngleService;
        _equidistantPriceChannelAdjustFrameService = equidistantPriceChannelAdjustFrameService;
    }

    /// <summary>
    /// ReferenceEquals means only the exact shape instances held by this model are recognised; an
    /// equal but different shape object falls through every branch.
    /// </summary>
    public void MoveShape(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                          IShape shape,
                          PixelCoordinates newCenterCoordinates)
    {
        var additionalLine = equidistantPriceChannelRenderingModel.AdditionalLineModel;
        var mainLine = equidistantPriceChannelRenderingModel.MainThreePointsLineModel;

        if (ReferenceEquals(shape, equidistantPriceChannelRenderingModel.FrameShape))
        {
            // Delta is measured from the frame's current center. Example: frame center (100, 50)
            // dragged to (110, 45) gives delta (10, -5), which is added to every endpoint of both
            // lines.
            var delta = newCenterCoordinates - equidistantPriceChannelRenderingModel.FrameShape.CenterPixelCoordinates;
            TranslateEntireDrawing(equidistantPriceChannelRenderingModel, delta);
        }
        else if (ReferenceEquals(shape, mainLine.MiddleMarkerShape))
        {
            // Delta is measured from the main line's center, not from the marker's own center. The
            // drag therefore moves the line so that its center lands on the touch point.
            var delta = newCenterCoordinates - equidistantPriceChannelRenderingModel.MainThreePointsLineModel.LineShape.CenterPixelCoordinates;
            TranslateEntireDrawing(equidistantPriceChannelRenderingModel, delta);
        }
        else if (ReferenceEquals(shape, additionalLine.MiddleMarkerShape))
        {
            // Only the additional line moves, which changes the channel width. The main line is
            // untouched, so the angle is not re-adjusted, but the frame still has to be refitted
            // around the new position.
            MoveOnlyAdditionalLine(additionalLine, newCenterCoordinates);

            _equidistantPriceChannelAdjustFrameService.AdjustFrame(equidistantPriceChannelRenderingModel);
        }
        else if (ReferenceEquals(shape, mainLine.StartMarkerShape))
        {
            // The same delta is applied to the main line's start, its marker, and the additional
            // line's start. Both lines' starts move together, so their offset at that end is kept.
            var delta = newCenterCoordinates - mainLine.StartMarkerShape.CenterPixelCoordinates;

            mainLine.LineShape.StartPixelCoordinates += delta;
            mainLine.StartMarkerShape.PixelCoordinates += delta;

            // Middle markers are recomputed as midpoints after the endpoint has moved. Example:
            // start (0, 0) moved to (20, 10) with end (100, 50) puts the middle marker at (60,
            // 30).
            mainLine.MiddleMarkerShape.PixelCoordinates = (mainLine.LineShape.StartPixelCoordinates + mainLine.LineShape.EndPixelCoordinates) / 2d;

            additionalLine.LineShape.StartPixelCoordinates += delta;

            additionalLine.MiddleMarkerShape.PixelCoordinates = (additionalLine.LineShape.StartPixelCoordinates + additionalLine.LineShape.EndPixelCoordinates) / 2d;

            equidistantPriceChannelRenderingModel.AdjustAngle(_beamAngleService);

            _equidistantPriceChannelAdjustFrameService.AdjustFrame(equidistantPriceChannelRenderingModel);
        }
        else if (ReferenceEquals(shape, mainLine.EndMarkerShape))
        {
            // Mirror of the start-marker branch for the end: both lines' ends shift by one delta
            // and both middle markers are recomputed.
            var delta = newCenterCoordinates - mainLine.EndMarkerShape.CenterPixelCoordinates;

            mainLine.LineShape.EndPixelCoordinates += delta;
            mainLine.EndMarkerShape.PixelCoordinates += delta;

            mainLine.MiddleMarkerShape.PixelCoordinates = (mainLine.LineShape.StartPixelCoordinates + mainLine.LineShape.EndPixelCoordinates) / 2d;

            additionalLine.LineShape.EndPixelCoordinates += delta;

            additionalLine.MiddleMarkerShape.PixelCoordinates = (additionalLine.LineShape.StartPixelCoordinates + additionalLine.LineShape.EndPixelCoordinates) / 2d;

            equidistantPriceChannelRenderingModel.AdjustAngle(_beamAngleService);

            _equidistantPriceChannelAdjustFrameService.AdjustFrame(equidistantPriceChannelRenderingModel);
        }
    }

    /// <summary>
    /// Shifts every point of both lines by one delta. The additional line has only a middle marker
    /// to reposition; the main line has three. The angle is re-adjusted and the frame refitted
    /// afterwards.
    /// </summary>
    private void TranslateEntireDrawing(IEquidistantPriceChannelRenderingModel equidistantPriceChannelRenderingModel,
                                        PixelDelta delta)
    {
        var mainLine = equidistantPriceChannelRenderingModel.MainThreePointsLineModel;
        var additionalLine = equidistantPriceChannelRenderingModel.AdditionalLineModel;

        var mainStart = mainLine.LineShape.StartPixelCoordinates + delta;
        var mainEnd = mainLine.LineShape.EndPixelCoordinates + delta;
        var mainMid = (mainStart + mainEnd) / 2d;

        mainLine.LineShape.StartPixelCoordinates = mainStart;
        mainLine.LineShape.EndPixelCoordinates = mainEnd;
        mainLine.StartMarkerShape.PixelCoordinates = mainStart;
        mainLine.EndMarkerShape.PixelCoordinates = mainEnd;
        mainLine.MiddleMarkerShape.PixelCoordinates = mainMid;

        var additionalStart = additionalLine.LineShape.StartPixelCoordinates + delta;
        var additionalEnd = additionalLine.LineShape.EndPixelCoordinates + delta;
        var additionalMid = (additionalStart + additionalEnd) / 2d;

        additionalLine.LineShape.StartPixelCoordinates = additionalStart;
        additionalLine.LineShape.EndPixelCoordinates = additionalEnd;
        additionalLine.MiddleMarkerShape.PixelCoordinates = additionalMid;

        equidistantPriceChannelRenderingModel.AdjustAngle(_beamAngleService);

        _equidistantPriceChannelAdjustFrameService.AdjustFrame(equidistantPriceChannelRenderingModel);
    }

    /// <summary>
    /// Centers the additional line on the new point while keeping its length and direction.
    /// Example: a line from (0, 10) to (100, 10) has center (50, 10); a new center of (50, 30)
    /// gives delta (0, 20), a new start of (0, 30) and a new end of (100, 30). The method does not
    /// touch the frame or the angle; the caller handles those.
    /// </summary>
    private static void MoveOnlyAdditionalLine(IEquidistantPriceChannelAdditionalLineModel equidistantPriceChannelAdditionalLineModel,
                                               in PixelCoordinates newCenterCoordinates)
    {
        var delta = newCenterCoordinates - equidistantPriceChannelAdditionalLineModel.LineShape.CenterPixelCoordinates;
        var newStart = equidistantPriceChannelAdditionalLineModel.LineShape.StartPixelCoordinates + delta;
        var newEnd = equidistantPriceChannelAdditionalLineModel.LineShape.EndPixelCoordinates + delta;
        var newMiddle = (newStart + newEnd) / 2d;

        equidistantPriceChannelAdditionalLineModel.LineShape.StartPixelCoordinates = newStart;
        equidistantPriceChannelAdditionalLineModel.LineShape.EndPixelCoordinates = newEnd;
        equidistantPriceChannelAdditionalLineModel.MiddleMarkerShape.PixelCoordinates = newMiddle;
    }
}
