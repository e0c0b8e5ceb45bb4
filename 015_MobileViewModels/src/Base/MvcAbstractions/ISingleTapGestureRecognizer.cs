/*
 * Single-tap recognizer with an event that carries pixel coordinates, and a Release call.
 */
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ISingleTapGestureRecognizer
{
    event Action<PixelCoordinates> SingleTap;

    void Release();
}
