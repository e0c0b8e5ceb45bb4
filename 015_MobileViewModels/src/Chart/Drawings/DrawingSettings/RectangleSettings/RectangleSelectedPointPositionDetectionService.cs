/*
 * Works out which corner a selected rectangle point actually occupies. It compares the point's
 * price and time with those of the opposite corner. Because the stored points can be dragged past
 * each other, the corner a point is named after need not be where it lies now.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

[Export(InstanceKind.Instance, typeof(IRectangleSelectedPointPositionDetectionService))]
public class RectangleSelectedPointPositionDetectionService : IRectangleSelectedPointPositionDetectionService
{
    /// <summary>
    /// The price decides top or bottom and the time decides right or left. A tie on price counts as
    /// top, and a tie on time counts as right. For example, if the top-left point is at 80 and
    /// 11:00 and the bottom-right point is at 90 and 10:00, then SideTopLeft gives BottomRight.
    /// </summary>
    public RectanglePointPosition GetPointPosition(IMainThreadRectangle rectangle, RectangleSelectedShape selectedShape)
    {
        var pointsToCompare = GetPointsToCompare(rectangle, selectedShape);
        var (firstPoint, secondPoint) = pointsToCompare;

        var isFirstMorePriceHigher = firstPoint.Price >= secondPoint.Price;
        var isFirstLaterOrSameTime = firstPoint.DateTime >= secondPoint.DateTime;

        if (isFirstMorePriceHigher)
        {
            return isFirstLaterOrSameTime ? RectanglePointPosition.TopRight : RectanglePointPosition.TopLeft;
        }

        return isFirstLaterOrSameTime ? RectanglePointPosition.BottomRight : RectanglePointPosition.BottomLeft;
    }

    /// <summary>
    /// The selected point always comes first, so the comparison is made from its point of view.
    /// </summary>
    private static (IPoint firstPoint, IPoint secondPoint) GetPointsToCompare(IMainThreadRectangle rectangle, RectangleSelectedShape selectedShape)
    {
        return selectedShape switch
               {
                   RectangleSelectedShape.SideTopLeft => (rectangle.TopLeftPoint, rectangle.BottomRightPoint),
                   RectangleSelectedShape.SideBottomRight => (rectangle.BottomRightPoint, rectangle.TopLeftPoint),
                   _ => throw new ArgumentOutOfRangeException($"Shape = {selectedShape}")
               };
    }
}
