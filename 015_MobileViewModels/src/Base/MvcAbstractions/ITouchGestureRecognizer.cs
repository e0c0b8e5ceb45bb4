/*
 * Touch recognizer with separate down, up and cancelled events, each carrying pixel coordinates,
 * plus a Release call.
 */
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ITouchGestureRecognizer
{
    event Action<PixelCoordinates> TouchDown;
    event Action<PixelCoordinates> TouchUp;
    event Action<PixelCoordinates> TouchCancelled;

    void Release();
}
