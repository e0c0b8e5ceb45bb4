/*
 * Holds the pixel-space parts of one channel: a main line with start, middle and end markers, an
 * additional line with a middle marker, a text shape and a frame. It also carries the lock flag,
 * the placement state and the current selection. Rendering and tap bounds are both the union of
 * the two lines' boundaries. Selection is exclusive: Select clears every flag before setting at
 * most one.
 */
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;

public sealed class EquidistantPriceChannelRenderingModel : IEquidistantPriceChannelRenderingModel
{
    public EquidistantPriceChannelRenderingModel(String instanceId,
                                                 IThreePointsLineModel mainThreePointsLineModel,
                                                 IEquidistantPriceChannelAdditionalLineModel equidistantPriceChannelAdditionalLineModel,
                                                 ITextShape textShape,
                                                 IEquidistantPriceChannelFrameShape equidistantPriceChannelFrameShape)
    {
        InstanceId = instanceId;
        MainThreePointsLineModel = mainThreePointsLineModel;
        AdditionalLineModel = equidistantPriceChannelAdditionalLineModel;
        TextShape = textShape;
        FrameShape = equidistantPriceChannelFrameShape;
    }

    /// <summary>
    /// Computed on every read from the current line geometry, so it follows moves without any
    /// refresh step. The text shape and the frame are not part of it.
    /// </summary>
    private Bounds Boundary => MainThreePointsLineModel.LineShape.Boundary.Join(AdditionalLineModel.LineShape.Boundary);

    /// <summary>
    /// Defaults to Finished, so a model built outside placement counts as complete. The placement
    /// strategy sets PlacePointA on its prototype.
    /// </summary>
    public ThreePointsPlacementState PlacementState { get; set; } = ThreePointsPlacementState.Finished;

    public Bounds RenderingBounds => Boundary;

    public Bounds TapBounds => Boundary;

    public String InstanceId { get; }

    public Boolean IsLocked { get; set; }

    public UIThreadDrawingType DrawingType => UIThreadDrawingType.EquidistantPriceChannel;

    public ITextShape TextShape { get; }

    public IThreePointsLineModel MainThreePointsLineModel { get; }

    public IEquidistantPriceChannelAdditionalLineModel AdditionalLineModel { get; }

    public IEquidistantPriceChannelFrameShape FrameShape { get; }

    /// <summary>
    /// Clears every selection first, then sets at most one shape. Any SelectedShape that is not a
    /// SelectedEquidistantPriceChannel, such as SelectedShape.Nothing, leaves all shapes deselected
    /// and SelectedShape null.
    /// </summary>
    public void Select(SelectedShape selectedShape)
    {
        Deselect();

        if (selectedShape is SelectedEquidistantPriceChannel selectedEquidistantPriceChannelShape)
        {
            switch (selectedEquidistantPriceChannelShape.Value)
            {
                case EquidistantPriceChannelSelectedShape.MainLineStartMarker:
                    MainThreePointsLineModel.StartMarkerShape.IsSelected = true;
                    SelectedShape = MainThreePointsLineModel.StartMarkerShape;

                    break;
                case EquidistantPriceChannelSelectedShape.MainLineMiddleMarker:
                    MainThreePointsLineModel.MiddleMarkerShape.IsSelected = true;
                    SelectedShape = MainThreePointsLineModel.MiddleMarkerShape;

                    break;
                case EquidistantPriceChannelSelectedShape.MainLineEndMarker:
                    MainThreePointsLineModel.EndMarkerShape.IsSelected = true;
                    SelectedShape = MainThreePointsLineModel.EndMarkerShape;

                    break;
                case EquidistantPriceChannelSelectedShape.AdditionalLineMiddleMarker:
                    AdditionalLineModel.MiddleMarkerShape.IsSelected = true;
                    SelectedShape = AdditionalLineModel.MiddleMarkerShape;

                    break;
                case EquidistantPriceChannelSelectedShape.Frame:
                    FrameShape.IsSelected = true;
                    SelectedShape = FrameShape;

                    break;
                default:
                    // An unknown enum value throws, but only after Deselect has already cleared
                    // the previous selection.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Null when nothing is selected; otherwise the same instance whose IsSelected flag is true.
    /// </summary>
    public IShape SelectedShape { get; private set; }

    /// <summary>
    /// Resets all five selectable shapes, which are exactly the ones Select can mark.
    /// </summary>
    private void Deselect()
    {
        SelectedShape = null;
        MainThreePointsLineModel.StartMarkerShape.IsSelected = false;
        MainThreePointsLineModel.MiddleMarkerShape.IsSelected = false;
        MainThreePointsLineModel.EndMarkerShape.IsSelected = false;
        AdditionalLineModel.MiddleMarkerShape.IsSelected = false;
        FrameShape.IsSelected = false;
    }
}
