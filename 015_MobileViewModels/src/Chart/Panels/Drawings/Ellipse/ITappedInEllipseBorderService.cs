/*
 * Contract for deciding whether a touch hits an ellipse's border, given the touch point,
 * aPixelCoordinates and oPixelCoordinates, all in pixels.
 */
using Core.Container;
using Mobile.ViewModels.Extensions;
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Panels.Drawings.Ellipse
{
    public interface ITappedInEllipseBorderService
    {
        bool IsTapped(PixelCoordinates touchCoordinates, PixelCoordinates aPixelCoordinates, PixelCoordinates oPixelCoordinates);
    }
}
