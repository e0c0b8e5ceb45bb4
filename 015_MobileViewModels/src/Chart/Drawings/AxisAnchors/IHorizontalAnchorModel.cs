using Core.Tools.System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.AxisAnchors;

/// <summary>
/// A label on the price (y) axis for a point of a drawing or of the crosshair: the point, its text
/// (null when there is nothing to show), its kind and its colour.
/// </summary>
public interface IHorizontalAnchorModel
{
    PixelCoordinates Coordinates { get; }

    string? Text { get; }

    AnchorKind AnchorKind { get; }

    Argb Argb { get; }
}
