/*
 * Returns new zoom parameters scaled by a factor.
 */
using Core.Container;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IZoomService
{
    ZoomParameters Scale(IZoomParameters zoomParameters, double scaleFactor);
}
