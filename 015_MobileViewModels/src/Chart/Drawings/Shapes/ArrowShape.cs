/*
 * Holds an arrowhead as three pixel points plus colour, opacity, width and visibility; the top
 * point serves as its centre and its boundary, and the shape cannot be moved by interaction.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public sealed class ArrowShape : IArrowShape
{
    #region public methods

    public ShapeMovingInteractionKind MovingInteractionKind => ShapeMovingInteractionKind.None;
    public PixelCoordinates CenterPixelCoordinates => TopPointPixelCoordinates;
    /// <summary>
    /// With zero width and height, the boundary reduces to the top point alone.
    /// </summary>
    public Bounds Boundary =>
        Bounds.CreateByCoordinateAndSize(TopPointPixelCoordinates.X, TopPointPixelCoordinates.Y, 0, 0);

    #endregion

    public bool IsSelected { get; set; }
    public PixelCoordinates LeftPointPixelCoordinates { get; set; }
    public PixelCoordinates TopPointPixelCoordinates { get; set; }
    public PixelCoordinates RightPixelCoordinates { get; set; }
    public Argb Argb { get; set; }
    public int OpacityPercent { get; set; }
    public int WidthInDiu { get; set; }
    public bool IsVisible { get; set; }
}
