/*
 * Scroll recognizer whose events carry the pixel position and delta. It also has a separate
 * extra-pointer event and a Release call.
 */
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ISinglePointerScrollGestureRecognizer
{
    event Action<PixelCoordinates, PixelDelta> Scroll;
    event Action ExtraPointerDetected;
        
    void Release();
}
