/*
 * Contract for finding which bounding-box corner a diagonal handle of a rectangle occupies; the
 * ellipse contract returns the same RectanglePointPosition values.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using System;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

public interface IRectangleSelectedPointPositionDetectionService
{
    RectanglePointPosition GetPointPosition(IMainThreadRectangle rectangle, RectangleSelectedShape selectedShape);
}
