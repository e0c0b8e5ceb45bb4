/*
 * Describes a half-circle arc around a pixel centre, with radius, line style, opacity and
 * selection state; it cannot be moved by interaction.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes;

public class ArcShape : IArcShape
{
    #region public methods

    public ShapeMovingInteractionKind MovingInteractionKind => ShapeMovingInteractionKind.None;
    public PixelCoordinates CenterPixelCoordinates => PixelCoordinates;
    /// <summary>
    /// The box is 2·Radius wide and Radius tall. For example, centre (100,50) with Radius 20 gives
    /// origin (80,50) when PositiveHalf is set, and (80,30) otherwise.
    /// </summary>
    public Bounds Boundary => Bounds.CreateByCoordinateAndSize(PixelCoordinates.X - Radius,
        PixelCoordinates.Y + (PositiveHalf ? 0 : -Radius), Radius * 2, Radius);

    #endregion

    public bool IsSelected { get; set; }
    public PixelCoordinates PixelCoordinates { get; set; }
    public double Radius { get; set; } //in pixels
    public bool PositiveHalf { get; set; }
    public int OpacityPercent { get; set; }
    public LineParameters LineParameters { get; set; }
}
