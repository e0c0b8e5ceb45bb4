/*
 * Contract for deciding whether a touch hits a rectangle's border, given the touch point,
 * aPixelCoordinates and cPixelCoordinates, all in pixels.
 */
using Core.Container;
using Mobile.ViewModels.Extensions;
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Panels.Drawings.Rectangle
{
    public interface ITappedInRectangleBorderService
    {
        bool IsTapped(PixelCoordinates touchCoordinates, PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates);
    }
}
