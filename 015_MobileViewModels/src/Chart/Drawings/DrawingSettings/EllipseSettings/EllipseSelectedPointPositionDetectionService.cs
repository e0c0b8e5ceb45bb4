/*
 * Tells which corner of an ellipse's bounding box a chosen diagonal handle sits at by comparing it
 * with the opposite handle in price and time. Handles can be dragged past each other, so the
 * handle named top left may end up at any corner.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.EllipseSettings;

/// <summary>
/// The corner of the ellipse's bounding box that a diagonal handle occupies, judged against the
/// opposite handle as for the rectangle.
/// </summary>
[Export(InstanceKind.Instance, typeof(IEllipseSelectedPointPositionDetectionService))]
public class EllipseSelectedPointPositionDetectionService : IEllipseSelectedPointPositionDetectionService
{
    public RectanglePointPosition GetPointPosition(IMainThreadEllipse ellipse, RectangleSelectedShape selectedShape)
    {
        // The first point is the chosen handle and the second is its opposite; other shapes throw.
        var (firstPoint, secondPoint) = selectedShape switch
        {
            RectangleSelectedShape.SideTopLeft => (ellipse.TopLeftPoint, ellipse.BottomRightPoint),
            RectangleSelectedShape.SideBottomRight => (ellipse.BottomRightPoint, ellipse.TopLeftPoint),
            _ => throw new ArgumentOutOfRangeException($"Shape = {selectedShape}")
        };

        // Ties count as higher and later, so equal prices give a top corner. For example, a first
        // point at 1.20 with a later time than a second point at 1.10 gives TopRight.
        var isHigher = firstPoint.Price >= secondPoint.Price;
        var isLaterOrSameTime = firstPoint.DateTime >= secondPoint.DateTime;

        if (isHigher)
        {
            return isLaterOrSameTime ? RectanglePointPosition.TopRight : RectanglePointPosition.TopLeft;
        }

        return isLaterOrSameTime ? RectanglePointPosition.BottomRight : RectanglePointPosition.BottomLeft;
    }
}
